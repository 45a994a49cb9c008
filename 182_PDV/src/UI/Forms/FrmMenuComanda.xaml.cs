using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Solus.Comanda.BLL;
using Draberix.Solus.Comanda.ML;
using Draberix.Srv.Imp;
using PDV.BL;
using PDV.BL.Classes;
using PDV.DL.Tabelas;
using PDV.UI.Information;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmMenuComanda.xaml
    /// </summary>
    public partial class FrmMenuComanda : Window
    {
        /// <summary>
        /// Plain holder for a vendor id and name read from imp_cad_vendedor. The constructor's 0
        /// and empty name are what callers get back when no row is found or the query fails, so
        /// CodVendedor != 0 is the test for a found vendor.
        /// </summary>
        public class VendedorLegacy
        {
            public int CodVendedor { get; set; }
            public string Nome { get; set; }
            public VendedorLegacy()
            {
                this.CodVendedor = 0;
                this.Nome = "";
            }
        }

        /// <summary>
        /// Member names are stored as text and mapped by name onto
        /// Draberix.Solus.Comanda.enmTipoImpressao, so they must keep matching those names.
        /// </summary>
        public enum TipoImpressao
        {
            Consolidada = 0,
            Detalhada = 1,
            Individual = 2
        }

        /// <summary>
        /// Window that held focus when this menu loaded, copied from GBL.TelaOwner in
        /// FrmMenuComandaMesa_Loaded. It is handed to GBL.ClosingTela when the menu closes.
        /// </summary>
        public Window TelaOwnerFocus;

        /// <summary>
        /// Scratch copy of the UsaConsumacao parameter. PreencheListaConsultaComanda rewrites it
        /// for every row just before building that row's calculation input.
        /// </summary>
        private static bool UsaConsumacao;

        /// <summary>
        /// Scratch flag rewritten per row in PreencheListaConsultaComanda. For open comandas it is
        /// the IncluiCouvertConsumacao parameter, except when the row has couvert but no
        /// consumação. For comandas in cobrança it is the parameter alone.
        /// </summary>
        private static bool UsaCouvert;

        /// <summary>
        /// Result of the consultation query run with status 1, one row per comanda. ConsultaComanda
        /// fills it and PreencheListaConsultaComanda walks it row by row.
        /// </summary>
        public static DataSet dsConsultaComanda;

        /// <summary>
        /// The same consultation query run with status 3. Its rows are appended after the open ones
        /// in PreencheListaConsultaComanda.
        /// </summary>
        public static DataSet dsComandaCobranca;

        /// <summary>
        /// Item table handed to EditarComanda. GerarMesaAuxiliar loads aux items with status 1 into
        /// it; EditarItensComanda loads main items with status 1 or 3.
        /// </summary>
        public static DataTable dtItensComanda;

        /// <summary>
        /// Replaced with a new DataSet for every consultation row and filled by ConsultaComandaAux.
        /// Only the first row's TOTALAUXILIAR is read.
        /// </summary>
        public static DataSet dsConsultaComandaAux;

        /// <summary>
        /// Print layout for list emission. CarregarTipoImpressao loads it, the T shortcut in
        /// AtalhosEmissaoLista changes it, and it is saved back as the member name.
        /// </summary>
        public static FrmMenuComanda.TipoImpressao TipoImpressaoLista = FrmMenuComanda.TipoImpressao.Individual;

        /// <summary>
        /// Loaded by CarregarTipoImpressao from the same settings object. Falls back to Individual
        /// when the stored text is empty.
        /// </summary>
        public static FrmMenuComanda.TipoImpressao TipoImpressaoTransferencia = FrmMenuComanda.TipoImpressao.Individual;

        /// <summary>
        /// Settings object whose TipoImpressaoLista and TipoImpressaoTransferencia strings hold
        /// TipoImpressao member names. Carregar reads them and Salvar writes them.
        /// </summary>
        public static TipoImpressaoRemota _tipoImpressao = new TipoImpressaoRemota();

        /// <summary>
        /// Product lookup over the local database. FecharVenda uses it to resolve the configured
        /// products of the day before writing them to the comanda.
        /// </summary>
        private Draberix.Solus.GB.BsBuscaProd bsBusca = new Draberix.Solus.GB.BsBuscaProd(PDV.BL.bsPdv.dbLocal);

        /// <summary>
        /// Comanda business object over the legacy comanda connection. Only
        /// calculaCouvertConsumacao uses this instance; the other methods build their own.
        /// </summary>
        private ComandaBO bsComanda = new ComandaBO(PDV.BL.bsPdv.dbLegacyComanda, PDV.BL.bsPdv.par);

        /// <summary>
        /// Backing field for the static FormaPgtoParcialMesa property below.
        /// </summary>
        private static PDV.BL.Classes.FormaPgtoParcialMesa formaPgtoParcialMesa;

        /// <summary>
        /// Singular label, Mesa or Comanda / Mesa, chosen in the constructor. It appears in the
        /// title, the prompts and nearly every message.
        /// </summary>
        public static string nome = "";

        /// <summary>
        /// Plural form of the label, used in "no open comandas" and server-error messages.
        /// </summary>
        public static string nomePlural = "";

        public static bool inseriuVendedor = false;

        /// <summary>
        /// Option rows shown in dtgOpcoes. CarregaOpcoes adds ids 1 to 10 in order, so list index
        /// equals id minus 1. dtgOpcoes_SelectionChanged and ValidaOpcao depend on that order.
        /// </summary>
        private List<Opcoes> _opcoes = new List<Opcoes>();

        public static List<DadosComanda> ListaVirtualComanda = new List<DadosComanda>();

        public static List<Produto> ListaComanda = new List<Produto>();

        /// <summary>
        /// Items, couvert, consumação or service-fee lines that could not be sold during closing.
        /// FecharVenda adds to it across every comanda of a run. It uses the per-comanda count to
        /// decide whether to keep a comanda and lists the entries in the final report. FecharVenda
        /// does not clear it.
        /// </summary>
        public List<DadosComanda> listProdsErrosComanda = new List<DadosComanda>();

        /// <summary>
        /// Comanda number parsed from the prompt by the validation delegate. Most workflows reset
        /// it to 0 afterwards. FecharVenda overwrites it with each selected comanda in multi-close
        /// mode.
        /// </summary>
        public static int codigoComanda = 0;

        /// <summary>
        /// Number after the dot in the typed text, for example 5 in 12.5. ValidarComanda checks
        /// this mesa only when the comanda has open items.
        /// </summary>
        public static int codigoMesa = 0;

        /// <summary>
        /// When true, ValidarComanda loads only aux items with status 1, and EmitirLista passes the
        /// flag to the print routines. EmitirLista clears it after an accepted prompt.
        /// </summary>
        public static bool somenteAuxiliar = false;

        /// <summary>
        /// Switches GravarComanda to CMTCOMANDAVDAAUX and changes the validation branches in
        /// ValidarComanda. DefinirLayoutFechamento copies it into the print package.
        /// </summary>
        public static bool Auxiliar = false;

        /// <summary>
        /// When true, an aux comanda without items skips the main-product check in ValidarComanda
        /// and is reported as closed instead.
        /// </summary>
        public static bool ConsultaAux = false;

        /// <summary>
        /// Set by each workflow before the number is asked. PedirNumeroComanda overrides it by
        /// mode, and ValidarComanda reads it when the comanda has no open items.
        /// </summary>
        public static bool BloqComandaFechada = false;

        public static bool BloqComandaSemItens = false;

        /// <summary>
        /// When true, FecharVenda asks for confirmation before closing a comanda that still has
        /// status 1 items.
        /// </summary>
        public static bool ItensEmCobranca = false;

        /// <summary>
        /// Set only around EmitirLista. It makes PedirNumeroComanda show the print type and the T
        /// shortcut. It also makes the validation delegate reject comandas with nothing to list.
        /// </summary>
        public static bool EmissaoLista = false;

        /// <summary>
        /// Layout copied into the print package by DefinirLayoutFechamento. It is Consolidada for
        /// every prompt except list emission, which uses TipoImpressaoLista.
        /// </summary>
        public static FrmMenuComanda.TipoImpressao TipoImpressaoComanda = FrmMenuComanda.TipoImpressao.Consolidada;

        /// <summary>
        /// Filled by ValidarComanda with the last validated comanda's main items (status 1 or 3),
        /// or its status 1 aux items when somenteAuxiliar is set. GerarMesa, PagarParcial and
        /// EditarComanda read it.
        /// </summary>
        public static DataTable ItensComanda = null;

        /// <summary>
        /// Status 1 aux items of the last validated comanda, filled when somenteAuxiliar is false
        /// and handed to FrmComanda.
        /// </summary>
        public static DataTable ItensComandaAux = null;

        /// <summary>
        /// VLRDESCONTO read for the comanda being closed. FecharVenda adds it to the sale discount
        /// and records it per comanda.
        /// </summary>
        public static decimal vlrDescontoComanda = 0m;

        /// <summary>
        /// During closing, an item without a known vendor keeps the current sale vendor when its
        /// DESCRNF contains this text (compared in lowercase).
        /// </summary>
        public static string str_Couvert = "Couvert";

        public static string str_Consumacao = "Consumação";

        /// <summary>
        /// Comandas chosen for Fechar Múltiplas. FecharVenda(true) reads them in order through
        /// indiceComanda and removes those it rolls back. SelecionaOpção replaces the list with an
        /// empty one after the run.
        /// </summary>
        public static List<int> CodComandas = new List<int>();

        /// <summary>
        /// Number of people that GravarComanda writes into NRPESSOAS. It starts at 1 and is read or
        /// asked during edit and close. EditarComanda puts it back to 1 after saving a count it
        /// asked for.
        /// </summary>
        public static int numPessoas = 1;

        /// <summary>
        /// Static access to a partial-payment form object; the getter and setter only wrap the
        /// private static field.
        /// </summary>
        public static PDV.BL.Classes.FormaPgtoParcialMesa FormaPgtoParcialMesa
        {
            get
            {
                return FrmMenuComanda.formaPgtoParcialMesa;
            }
            set
            {
                FrmMenuComanda.formaPgtoParcialMesa = value;
            }
        }

        /// <summary>
        /// The label must be chosen before SetaTitulo, which reads nome. The option grid is filled
        /// later, in FrmMenuComanda_ContentRendered.
        /// </summary>
        public FrmMenuComanda()
        {
            this.InitializeComponent();
            // TextoMenuComanda equal to 1 selects the Mesa-only wording; any other value gives the
            // combined label.
            FrmMenuComanda.nome = ((PDV.BL.bsPdv.Parametros.TextoMenuComanda == 1) ? "Mesa" : "Comanda / Mesa");
            FrmMenuComanda.nomePlural = ((PDV.BL.bsPdv.Parametros.TextoMenuComanda == 1) ? "Mesas" : "Comandas / Mesas");
            this.SetaTitulo();
            // The handler attached here has an empty body.
            this.ucDisplayOperador.txtDisplayInput.GotFocus += new RoutedEventHandler(this.txtDisplayInput_GotFocus);
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. For example a'b becomes a''b.
        /// </summary>
        private static string EscaparTextoSql(string valor)
        {
            return (valor ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Reads the vendor through the bsPdv.dbServer connection. With several rows the last one
        /// wins. On an exception the message is logged and the default (0, empty name) is returned.
        /// </summary>
        public static FrmMenuComanda.VendedorLegacy BuscarVendedorLegacy(int idVendedor)
        {
            FrmMenuComanda.VendedorLegacy vendedorLegacy = new FrmMenuComanda.VendedorLegacy();
            string query = "select id_vendedor, nome from imp_cad_vendedor where id_vendedor = " + idVendedor.ToString();
            try
            {
                DataTable dataTable = PDV.BL.bsPdv.dbServer.GetDataTable(query);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        vendedorLegacy.Nome = dataRow["nome"].AsString();
                        vendedorLegacy.CodVendedor = ConvertType.ToInt32(dataRow["id_vendedor"]);
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso("Erro ao recuperar informações do vendedor." + ex.Message);
            }
            return vendedorLegacy;
        }

        /// <summary>
        /// Same query on the same dbServer connection as BuscarVendedorLegacy. FecharVenda uses it
        /// to resolve the vendor of every imported item and of each service-fee line.
        /// </summary>
        public static FrmMenuComanda.VendedorLegacy BuscarVendedorLocal(int idVendedor)
        {
            FrmMenuComanda.VendedorLegacy vendedorLegacy = new FrmMenuComanda.VendedorLegacy();
            string query = "select id_vendedor, nome from imp_cad_vendedor where id_vendedor = " + idVendedor.ToString();
            try
            {
                DataTable dataTable = PDV.BL.bsPdv.dbServer.GetDataTable(query);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        vendedorLegacy.Nome = dataRow["nome"].AsString();
                        vendedorLegacy.CodVendedor = ConvertType.ToInt32(dataRow["id_vendedor"]);
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso("Erro ao recuperar informações do vendedor." + ex.Message);
            }
            return vendedorLegacy;
        }

        /// <summary>
        /// Looks the id up in the full list from PDVDAO.CarregaCadVendedor and converts the match.
        /// Returns null when no vendor has that id; callers check with IsNull before updating the
        /// screen.
        /// </summary>
        public static PDV.BL.CadVendedor VendedorComanda(int idVendedor)
        {
            CadVendedor cadVendedor = new CadVendedor();
            cad_vendedor vendedorTabela = new cad_vendedor();
            List<cad_vendedor> vendedores = PDV.BL.bsPdv.PDVDAO.CarregaCadVendedor();
            // List.Find returns null when no element matches, which drives the else branch below.
            vendedorTabela = vendedores.Find((cad_vendedor x) => x.id_vendedor == idVendedor);
            if (!vendedorTabela.IsNull())
            {
                cadVendedor = PDV.BL.FNC.Converte(vendedorTabela);
            }
            else
            {
                cadVendedor = null;
            }
            return cadVendedor;
        }

        /// <summary>
        /// Refuses a comanda that is already part of the current sale. List.Find returns 0 when
        /// nothing matches, so the &gt; 0 test also means code 0 is never reported.
        /// </summary>
        public static bool ValidaComandaFech(int codigoComanda)
        {
            if (PDV.BL.bsPdv.VendaPdv.CodComanda.Find((int x) => x.Equals(codigoComanda)) > 0)
            {
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    "Comanda/Mesa em cobrança!"
                });
                return false;
            }
            return true;
        }

        public void SetaTitulo()
        {
            this.txtTitulo.Text = "Menu de " + FrmMenuComanda.nome;
        }

        /// <summary>
        /// Moves keyboard focus to the grid. When it has rows, selects the first and sets
        /// CurrentCell so arrow keys start from there.
        /// </summary>
        private void FocaGrid()
        {
            this.dtgOpcoes.Focus();
            if (this.dtgOpcoes.Items.Count > 0)
            {
                this.dtgOpcoes.SelectedItem = this.dtgOpcoes.Items[0];
                this.dtgOpcoes.CurrentCell = new DataGridCellInfo(this.dtgOpcoes.Items[0], this.dtgOpcoes.Columns[0]);
            }
        }

        private void SaiGrid()
        {
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                PDV.BL.bsPdv.TECBLO.ExibirTexto(PDV.BL.FNC.ReduzTexto("Escolha a opcao: ", true));
            }
            this.dtgOpcoes.SelectedIndex = -1;
            this.ucDisplayOperador.Focus();
        }

        /// <summary>
        /// Builds the ten menu options in id order, each enabled from a terminal permission plus
        /// the sale state. VendaPdv.CodComanda.Count &lt; 1 means no comanda has been imported into
        /// the current sale yet, which most options require. It only appends to _opcoes; its caller
        /// here is FrmMenuComanda_ContentRendered.
        /// </summary>
        private void CarregaOpcoes()
        {
            // True when an ECF is in use outside training mode and a fiscal coupon is already
            // open. Transfer and list emission are disabled in that case.
            bool cupomEcfAberto = PDV.BL.bsPdv.Pdv.UsaEcf && !PDV.BL.Status.ModoTreinamentoAtivo && PDV.BL.bsPdv.VendaPdv.CupomFAberto;
            // True when the sale already holds a service-fee line that came from a comanda. Both
            // closing options are then disabled.
            bool possuiTaxaComanda = PDV.BL.bsPdv.VendaPdv.listaProd.Any((Produto x) => x.codComanda > 0 && x.prodTaxa);
            Opcoes opcoes = new Opcoes();
            opcoes.id = 1;
            opcoes.descricao = (PDV.BL.bsPdv.Parametros.TextoGerarComanda.IsNotNullOrEmpty() ? PDV.BL.bsPdv.Parametros.TextoGerarComanda : "Gerar ");
            // Generating needs the GeraMesa permission and no comanda in the sale.
            opcoes.habilitado = ((PDV.BL.bsPdv.Pdv.GeraMesa && PDV.BL.bsPdv.VendaPdv.CodComanda.Count < 1) ? true : false);
            this._opcoes.Add(opcoes);
            Opcoes opcoes2 = new Opcoes();
            opcoes2.id = 2;
            opcoes2.descricao = (PDV.BL.bsPdv.Parametros.TextoFecharComanda.IsNotNullOrEmpty() ? PDV.BL.bsPdv.Parametros.TextoFecharComanda : "Fechar ");
            // Closing stays enabled after comandas were imported, so more can join the same sale.
            // It is disabled when the sale holds a comanda service fee or a partial payment.
            opcoes2.habilitado = ((PDV.BL.bsPdv.Pdv.FechaMesa && !possuiTaxaComanda) ? (PDV.BL.bsPdv.VendaPdv.ExistePagamentoParcial ? false : true) : false);
            this._opcoes.Add(opcoes2);
            Opcoes opcoes3 = new Opcoes();
            opcoes3.id = 3;
            opcoes3.descricao = "Transferir ";
            // Transfer also needs an empty comanda list in the sale and no open ECF coupon.
            opcoes3.habilitado = ((PDV.BL.bsPdv.Pdv.TransfereMesa && PDV.BL.bsPdv.VendaPdv.CodComanda.Count < 1 && !cupomEcfAberto) ? true : false);
            this._opcoes.Add(opcoes3);
            Opcoes opcoes4 = new Opcoes();
            opcoes4.id = 4;
            opcoes4.descricao = "Consultar ";
            opcoes4.habilitado = ((PDV.BL.bsPdv.Pdv.ConsultaMesa && (PDV.BL.bsPdv.VendaPdv.CodComanda.Count < 1)) ? true : false);
            this._opcoes.Add(opcoes4);
            Opcoes opcoes5 = new Opcoes();
            opcoes5.id = 5;
            opcoes5.descricao = "Cancelar ";
            opcoes5.habilitado = ((PDV.BL.bsPdv.Pdv.CancelaMesa && (PDV.BL.bsPdv.VendaPdv.CodComanda.Count < 1)) ? true : false);
            this._opcoes.Add(opcoes5);
            Opcoes opcoes6 = new Opcoes();
            opcoes6.id = 6;
            opcoes6.descricao = (PDV.BL.bsPdv.Parametros.TextoEmitirListaComanda.IsNotNullOrEmpty() ? PDV.BL.bsPdv.Parametros.TextoEmitirListaComanda : "Emitir Lista ");
            opcoes6.habilitado = ((PDV.BL.bsPdv.Pdv.EmiteMesa && PDV.BL.bsPdv.VendaPdv.CodComanda.Count < 1 && !cupomEcfAberto) ? true : false);
            this._opcoes.Add(opcoes6);
            Opcoes opcoes7 = new Opcoes();
            opcoes7.id = 7;
            opcoes7.descricao = "Bloquear e Desbloquear ";
            opcoes7.habilitado = ((PDV.BL.bsPdv.Pdv.BloqueiaMesa && (PDV.BL.bsPdv.VendaPdv.CodComanda.Count < 1)) ? true : false);
            this._opcoes.Add(opcoes7);
            Opcoes opcoes8 = new Opcoes();
            opcoes8.id = 8;
            // The caption follows the label chosen in the constructor.
            opcoes8.descricao = "Mapa de " + FrmMenuComanda.nome;
            opcoes8.habilitado = ((PDV.BL.bsPdv.Pdv.UsaMapaMesa && (PDV.BL.bsPdv.VendaPdv.CodComanda.Count < 1)) ? true : false);
            this._opcoes.Add(opcoes8);
            Opcoes opcoes9 = new Opcoes();
            opcoes9.id = 9;
            opcoes9.descricao = "Fechar Múltiplas";
            // Same enable rule as option 2, since both end in FecharVenda.
            opcoes9.habilitado = ((PDV.BL.bsPdv.Pdv.FechaMesa && !possuiTaxaComanda) ? (PDV.BL.bsPdv.VendaPdv.ExistePagamentoParcial ? false : true) : false);
            this._opcoes.Add(opcoes9);
            Opcoes opcoes10 = new Opcoes();
            opcoes10.id = 10;
            opcoes10.descricao = "Pagar Parcialmente";
            // Partial payment needs the permission and a sale without imported comandas.
            opcoes10.habilitado = (PDV.BL.bsPdv.Pdv.PermitePgtoParcialMesa && PDV.BL.bsPdv.VendaPdv.CodComanda.Count < 1);
            this._opcoes.Add(opcoes10);
            // Binding the list makes the grid rows follow _opcoes order, which the index-based
            // lookups depend on.
            this.dtgOpcoes.ItemsSource = this._opcoes;
        }

        /// <summary>
        /// Loads both print types from the stored settings. Enum.Parse matches the stored text
        /// against member names case-sensitively, so text that matches no member throws
        /// ArgumentException. Null or empty text falls back to Individual.
        /// </summary>
        private void CarregarTipoImpressao()
        {
            FrmMenuComanda._tipoImpressao.Carregar();
            if (FrmMenuComanda._tipoImpressao.TipoImpressaoLista.IsNullOrEmpty<char>())
            {
                FrmMenuComanda.TipoImpressaoLista = FrmMenuComanda.TipoImpressao.Individual;
            }
            else
            {
                FrmMenuComanda.TipoImpressaoLista = (FrmMenuComanda.TipoImpressao)Enum.Parse(typeof(FrmMenuComanda.TipoImpressao), FrmMenuComanda._tipoImpressao.TipoImpressaoLista);
            }
            if (FrmMenuComanda._tipoImpressao.TipoImpressaoTransferencia.IsNullOrEmpty<char>())
            {
                FrmMenuComanda.TipoImpressaoTransferencia = FrmMenuComanda.TipoImpressao.Individual;
                return;
            }
            FrmMenuComanda.TipoImpressaoTransferencia = (FrmMenuComanda.TipoImpressao)Enum.Parse(typeof(FrmMenuComanda.TipoImpressao), FrmMenuComanda._tipoImpressao.TipoImpressaoTransferencia);
        }

        /// <summary>
        /// Accepts 1 up to the number of grid rows; with ten options, 0, negatives and 11 are
        /// rejected. On a reduced keyboard the error is also written to its display, and the prompt
        /// is restored once the on-screen message is closed.
        /// </summary>
        private bool ValidaOpcao(int opcao)
        {
            bool result = false;
            if (opcao > this.dtgOpcoes.Items.Count || opcao <= 0)
            {
                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    PDV.BL.bsPdv.TECBLO.ExibirTexto("Opcao invalida", PDV.BL.FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                    {
                        "Opção inválida"
                    });
                    PDV.BL.bsPdv.TECBLO.ExibirTexto(this.txtTitulo.Text, PDV.BL.FNC.ReduzTexto("Escolha a opcao: ", true));
                }
                else
                {
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                    {
                        "Opção inválida"
                    });
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Runs one menu action. It checks the range, then that the option with that id is enabled,
        /// then tries the legacy database connection, and only then dispatches. Whatever the
        /// outcome, the grid selection is cleared and the display text selected for the next entry.
        /// </summary>
        private void SelecionaOpção(int opcao)
        {
            bool opcaoValida = this.ValidaOpcao(opcao);
            if (opcaoValida)
            {
                // ValidaOpcao has limited the id to 1..row count and the rows carry ids 1 to 10,
                // so FirstOrDefault finds an option here.
                if (this._opcoes.FirstOrDefault((Opcoes o) => o.id == opcao).habilitado)
                {
                    if (FNC.TentarConectarDbLegacy(true))
                    {
                        // Most branches reset codigoComanda and codigoMesa afterwards so the next
                        // action does not start from a stale number.
                        switch (opcao)
                        {
                            case 1:
                                FrmMenuComanda.GerarMesa();
                                FrmMenuComanda.codigoComanda = 0;
                                FrmMenuComanda.codigoMesa = 0;
                                FrmMenuComanda.ConsultaAux = false;
                                break;
                            case 2:
                                // FecharVenda(false) asks for the comanda number itself.
                                this.FecharVenda(false);
                                break;
                            case 3:
                                FrmMenuComanda.TransferirItensComanda();
                                FrmMenuComanda.codigoComanda = 0;
                                FrmMenuComanda.codigoMesa = 0;
                                break;
                            case 4:
                                FrmMenuComanda.Auxiliar = false;
                                FrmMenuComanda.ConsultaAux = false;
                                FrmMenuComanda.ConsultaComanda();
                                FrmMenuComanda.codigoComanda = 0;
                                FrmMenuComanda.codigoMesa = 0;
                                break;
                            case 5:
                                this.CancelaComanda();
                                FrmMenuComanda.codigoComanda = 0;
                                FrmMenuComanda.codigoMesa = 0;
                                break;
                            case 6:
                                FrmMenuComanda.Auxiliar = false;
                                FrmMenuComanda.BloqComandaFechada = true;
                                FrmMenuComanda.ItensEmCobranca = false;
                                FrmMenuComanda.BloqComandaSemItens = false;
                                // EmissaoLista is true only for the duration of EmitirLista;
                                // PedirNumeroComanda and the validation delegate read it.
                                FrmMenuComanda.EmissaoLista = true;
                                FrmMenuComanda.EmitirLista();
                                FrmMenuComanda.codigoComanda = 0;
                                FrmMenuComanda.codigoMesa = 0;
                                FrmMenuComanda.EmissaoLista = false;
                                break;
                            case 7:
                                this.BloquearDesbloquearComanda();
                                FrmMenuComanda.codigoComanda = 0;
                                FrmMenuComanda.codigoMesa = 0;
                                break;
                            case 8:
                                FrmMenuComanda.MapaMesas();
                                FrmMenuComanda.codigoComanda = 0;
                                FrmMenuComanda.codigoMesa = 0;
                                break;
                            case 9:
                                // FecharVenda(true) walks CodComandas only when the selection
                                // dialog was confirmed; the list is then replaced.
                                if (this.FecharComandas())
                                {
                                    this.FecharVenda(true);
                                    FrmMenuComanda.CodComandas = new List<int>();
                                }
                                else
                                {
                                    FrmMenuComanda.codigoComanda = 0;
                                    FrmMenuComanda.codigoMesa = 0;
                                }
                                break;
                            case 10:
                                FrmMenuComanda.PagarParcial();
                                // Releases input through BlockInput(false) once the partial
                                // payment flow returns.
                                PDV.BL.FNC.BlockInput(false);
                                break;
                        }
                    }
                    else
                    {
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                        {
                            "Não foi possível conectar com o servidor."
                        });
                    }
                }
                else
                {
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                    {
                        "Opção desabilitada."
                    });
                }
            }
            this.dtgOpcoes.SelectedIndex = -1;
            this.ucDisplayOperador.Focus();
            this.ucDisplayOperador.txtDisplayInput.SelectAll();
        }

        /// <summary>
        /// Asks for the comanda number with GBL.PedeString. The delegate from
        /// CriaFuncaoPedirNumeroComanda parses and validates each entry, so a true result means
        /// codigoComanda, codigoMesa and ItensComanda already describe an accepted comanda. The
        /// title is the action text followed by nome.
        /// </summary>
        public static bool PedirNumeroComanda(string opcao)
        {
            bool result = false;
            string titulo = opcao + FrmMenuComanda.nome;
            if (FrmMenuComanda.EmissaoLista)
            {
                List<LegendaAtalhos> legendas = new List<LegendaAtalhos>();
                legendas.Add(new LegendaAtalhos
                {
                    DescAtalho = "Tipo Impressao:",
                    TeclaAtalho = "T"
                });
                // TipoImpressaoComanda is copied before the prompt and again after it, because the
                // T shortcut can change TipoImpressaoLista while the prompt is open.
                FrmMenuComanda.TipoImpressaoComanda = FrmMenuComanda.TipoImpressaoLista;
                FrmMenuComanda.BloqComandaFechada = true;
                string mensagem = "Tipo Impressão: " + FrmMenuComanda.TipoImpressaoLista.ToString();
                Func<string, bool> funcao = FrmMenuComanda.CriaFuncaoPedirNumeroComanda();
                // BloquearTexto keeps input to digits and one dot. AtalhosEmissaoLista handles the
                // T key described by the legend.
                result = GBL.PedeString(titulo, "Digite o nº:", mensagem, funcao, BloquearTexto, AtalhosEmissaoLista, legendas, true);
                FrmMenuComanda.TipoImpressaoComanda = FrmMenuComanda.TipoImpressaoLista;
            }
            else
            {
                // Outside list emission the closed-comanda flag is cleared here, whatever the
                // caller set, and the layout becomes consolidated.
                FrmMenuComanda.BloqComandaFechada = false;
                FrmMenuComanda.TipoImpressaoComanda = FrmMenuComanda.TipoImpressao.Consolidada;
                Func<string, bool> funcao2 = FrmMenuComanda.CriaFuncaoPedirNumeroComanda();
                result = GBL.PedeString(titulo, "Digite o nº:", "", funcao2, BloquearTexto, null, null, false);
            }
            return result;
        }

        /// <summary>
        /// Validates codigoComanda and codigoMesa against the legacy database using the mode flags
        /// and shows the reason on failure. As a side effect it fills ItensComanda and
        /// ItensComandaAux. Order: connection, comandas linked to a mesa, then HABILITADO 'S', 'N',
        /// or anything else, which counts as nonexistent.
        /// </summary>
        public static bool ValidarComanda()
        {
            bool result = true;
            if (FNC.TentarConectarDbLegacy(true))
            {
                // The typed comanda number is passed as the mesa code. The helper shows its own
                // warning, so this branch returns without another message.
                if (FrmMenuComanda.MesaPossuiComandasVinculadas(FrmMenuComanda.codigoComanda))
                {
                    return false;
                }
                // Empty string when the comanda has no row or the query failed.
                string habilitada = FrmMenuComanda.ComandaHabilitada(FrmMenuComanda.codigoComanda);
                if (habilitada == "S")
                {
                    try
                    {
                        FrmMenuComanda.VerificarItensEmCobranca(FrmMenuComanda.codigoComanda);
                        // With somenteAuxiliar only aux items with status 1 are loaded. Otherwise
                        // main items with status 1 or 3 go to ItensComanda and aux items with
                        // status 1 to ItensComandaAux.
                        if (FrmMenuComanda.somenteAuxiliar)
                        {
                            FrmMenuComanda.ItensComanda = FrmMenuComanda.GetItensComandaPorStatus(FrmMenuComanda.codigoComanda, new List<int>
                            {
                                1
                            }, true);
                        }
                        else
                        {
                            FrmMenuComanda.ItensComanda = FrmMenuComanda.GetItensComanda(FrmMenuComanda.codigoComanda, false);
                            FrmMenuComanda.ItensComandaAux = FrmMenuComanda.GetItensComandaPorStatus(FrmMenuComanda.codigoComanda, new List<int>
                            {
                                1
                            }, true);
                        }
                        // With open items, the checks below run on the mesa part: input 12.5
                        // checks mesa 5, which must exist, be enabled and not have status 3. Input
                        // 12 leaves codigoMesa at 0, and the result keeps its initial true.
                        if (FrmMenuComanda.ItensComanda.Rows.Count != 0)
                        {
                            if (FrmMenuComanda.codigoMesa > 0)
                            {
                                string mesaHabilitada = FrmMenuComanda.ComandaHabilitada(FrmMenuComanda.codigoMesa);
                                if (mesaHabilitada.Equals("S"))
                                {
                                    if (FrmMenuComanda.ComandaEmCobranca(FrmMenuComanda.codigoMesa))
                                    {
                                        result = false;
                                        GBL.ExibirTelaMsg("Erro", new List<string>
                                        {
                                            FrmMenuComanda.nome + " em Cobrança."
                                        });
                                    }
                                    else
                                    {
                                        result = true;
                                    }
                                }
                                else if (mesaHabilitada.Equals("N"))
                                {
                                    result = false;
                                    GBL.ExibirTelaMsg("Erro", new List<string>
                                    {
                                        FrmMenuComanda.nome + " Bloqueada."
                                    });
                                }
                                else
                                {
                                    result = false;
                                    GBL.ExibirTelaMsg("Erro", new List<string>
                                    {
                                        FrmMenuComanda.nome + " Inexistente."
                                    });
                                }
                            }
                        }
                        else if (!FrmMenuComanda.BloqComandaFechada && !FrmMenuComanda.Auxiliar)
                        {
                            // No open items: accepted outright when neither the closed-comanda
                            // flag nor aux mode is set.
                            return true;
                        }
                        else if (!FrmMenuComanda.Auxiliar)
                        {
                            // Non-aux with the closed flag set: status 1 returns true here; other
                            // statuses fall through with result still at its initial value.
                            if (FrmMenuComanda.GetStatusComanda(FrmMenuComanda.codigoComanda) == 1)
                            {
                                return true;
                            }
                        }
                        else if (!FrmMenuComanda.ConsultaAux)
                        {
                            // Aux mode with no items: a sale comanda must hold a product flagged
                            // PRODGERAAUX. When ConsultaAux is set it is reported as closed
                            // instead.
                            if (!FrmMenuComanda.CmdPossuiProdGeraAux(FrmMenuComanda.codigoComanda))
                            {
                                result = false;
                                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                                {
                                    FrmMenuComanda.nome + " de venda não possui item principal!" + Environment.NewLine + "Favor Verificar!"
                                });
                            }
                            else
                            {
                                result = true;
                            }
                        }
                        else
                        {
                            result = false;
                            GBL.ExibirTelaMsg("Aviso", new List<string>
                            {
                                FrmMenuComanda.nome + " Fechada."
                            });
                        }
                    }
                    catch
                    {
                        // Any exception while reading items or mesa status is shown as a failure
                        // to reach the comanda server.
                        result = false;
                        GBL.ExibirTelaMsg("Erro", new List<string>
                        {
                            "Não foi possível conectar-se ao servidor de " + FrmMenuComanda.nomePlural + "!"
                        });
                    }
                }
                else if (habilitada == "N" && !FrmMenuComanda.Auxiliar)
                {
                    // A blocked comanda outside aux mode is refused.
                    result = false;
                    GBL.ExibirTelaMsg("Aviso", new List<string>
                    {
                        FrmMenuComanda.nome + " Bloqueada."
                    });
                }
                else if (habilitada == "N" && FrmMenuComanda.Auxiliar)
                {
                    // Blocked comanda in aux mode; every branch here returns false. Aux items
                    // without a main product are reported first. Otherwise the message is Fechada
                    // for status 2 and Bloqueada for any other status.
                    if (FrmMenuComanda.CmdPossuiAux(FrmMenuComanda.codigoComanda) && !FrmMenuComanda.CmdPossuiProdGeraAux(FrmMenuComanda.codigoComanda))
                    {
                        result = false;
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                        {
                            FrmMenuComanda.nome + " de venda não possui item principal!" + Environment.NewLine + "Favor Verificar!"
                        });
                    }
                    else if (FrmMenuComanda.GetStatusComanda(FrmMenuComanda.codigoComanda) != 2)
                    {
                        result = false;
                        GBL.ExibirTelaMsg("Aviso", new List<string>
                        {
                            FrmMenuComanda.nome + " Bloqueada."
                        });
                    }
                    else if (FrmMenuComanda.GetStatusComanda(FrmMenuComanda.codigoComanda) == 2)
                    {
                        result = false;
                        GBL.ExibirTelaMsg("Aviso", new List<string>
                        {
                            FrmMenuComanda.nome + " Fechada."
                        });
                    }
                }
                else
                {
                    result = false;
                    GBL.ExibirTelaMsg("Aviso", new List<string>
                    {
                        FrmMenuComanda.nome + " Inexistente."
                    });
                }
            }
            else
            {
                // No legacy connection: false, with the message selected by its numeric code.
                result = false;
                GBL.ExibirTelaMsg("Erro", 12);
            }
            return result;
        }

        /// <summary>
        /// Asks the comanda business object whether the code is a mesa with linked comandas and
        /// warns the operator when it is. An exception is logged with its source and counted as no
        /// linked comandas, so the caller carries on.
        /// </summary>
        public static bool MesaPossuiComandasVinculadas(int codigoMesa)
        {
            bool result;
            try
            {
                ComandaBO comandaBO = new ComandaBO(PDV.BL.bsPdv.dbLegacyComanda, PDV.BL.bsPdv.par);
                bool possuiVinculadas = comandaBO.MesaComComandasVinculadas(codigoMesa);
                if (possuiVinculadas)
                {
                    GBL.ExibirTelaMsg("Aviso", new List<string>
                    {
                        "Mesa com comandas vinculadas."
                    });
                }
                result = possuiVinculadas;
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso("Falha ao consultar se a mesa possui comandas vinculadas!\nSrc:" + ex.Source);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the validator passed to PedeString. The text is split on '.': the first part
        /// becomes codigoComanda, the second codigoMesa, and further parts are ignored, so 15.3.9
        /// gives comanda 15 and mesa 3. Empty text returns false without touching either field.
        /// </summary>
        private static Func<string, bool> CriaFuncaoPedirNumeroComanda()
        {
            Func<string, bool> result = delegate(string numComanda)
            {
                bool comandaValida = false;
                if (!numComanda.IsNullOrEmpty<char>())
                {
                    FrmMenuComanda.codigoComanda = 0;
                    FrmMenuComanda.codigoMesa = 0;
                    string[] partes = numComanda.Split(new char[]
                    {
                        '.'
                    });
                    for (int i = 0; i < partes.Length; i++)
                    {
                        if (i < 1)
                        {
                            // Both fields were zeroed just above, so a number without a dot leaves
                            // the mesa at 0.
                            FrmMenuComanda.codigoComanda = ConvertType.ToInt32(partes[i]);
                        }
                        else if (i == 1)
                        {
                            FrmMenuComanda.codigoMesa = ConvertType.ToInt32(partes[i]);
                        }
                    }
                    // ValidarComanda reads the two fields just set.
                    comandaValida = FrmMenuComanda.ValidarComanda();
                    // In list mode a comanda needs something to print. That means open main items,
                    // open aux items, a PRODGERAAUX product, or couvert or consumação as decided
                    // by ComandaPossuiCouvertOuConsumacao.
                    if (comandaValida && FrmMenuComanda.EmissaoLista)
                    {
                        DataTable itensComandaPorStatus = FrmMenuComanda.GetItensComandaPorStatus(FrmMenuComanda.codigoComanda, new List<int>
                        {
                            1,
                            3
                        }, false);
                        bool possuiItens = itensComandaPorStatus.Rows.Count > 0;
                        if (!possuiItens && !FrmMenuComanda.CmdPossuiAux(FrmMenuComanda.codigoComanda) && !FrmMenuComanda.CmdPossuiProdGeraAux(FrmMenuComanda.codigoComanda) && !FrmMenuComanda.ComandaPossuiCouvertOuConsumacao(FrmMenuComanda.codigoComanda))
                        {
                            PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                            {
                                FrmMenuComanda.nome + " não possui itens"
                            });
                            return false;
                        }
                    }
                }
                return comandaValida;
            };
            return result;
        }

        /// <summary>
        /// True when the comanda has VLRCOUVERT above zero, or whenever a couvert product is
        /// configured globally, or when VLRCONSUMACAO is above zero and UsaConsumacao is on.
        /// Example: couvert 0, no couvert product, consumação 20 with the parameter on gives true.
        /// Any exception gives false.
        /// </summary>
        private static bool ComandaPossuiCouvertOuConsumacao(int codComanda)
        {
            string query = "SELECT VLRCOUVERT, VLRCONSUMACAO FROM CMTCOMANDAS WHERE CODCOMANDA = " + codComanda.ToString();
            bool result;
            try
            {
                DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                if (dataTable.GetCell<decimal>("VLRCOUVERT") > 0m || PDV.BL.bsPdv.paramCouvertConsumacao.produtoCouvert != null)
                {
                    result = true;
                }
                else
                {
                    if (!(dataTable.GetCell<decimal>("VLRCONSUMACAO") > 0m) || !PDV.BL.bsPdv.Parametros.UsaConsumacao.ToBool())
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Reads CMTCOMANDAS.STATUS. -1 means no row or a failed query; with several rows the last
        /// wins.
        /// </summary>
        public static int GetStatusComanda(int codigoComanda)
        {
            int result = -1;
            string query = "SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = " + codigoComanda.ToString();
            try
            {
                DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        result = ConvertType.ToInt32(dataRow["STATUS"]);
                    }
                }
            }
            catch
            {
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Each status is passed through ToQuoted and followed by ", ", and the last two characters
        /// are cut. So [1, 3] becomes the two quoted codes separated by one comma. An empty list
        /// leaves an empty string, and Remove with a negative start throws
        /// ArgumentOutOfRangeException. auxiliar selects CMTCOMANDAVDAAUX instead of CMTCOMANDAVDA;
        /// rows come back ordered by ID.
        /// </summary>
        public static DataTable GetItensComandaPorStatus(int codigoComanda, List<int> status, bool auxiliar)
        {
            string listaStatus = "";
            string tabela = auxiliar ? "CMTCOMANDAVDAAUX" : "CMTCOMANDAVDA";
            foreach (int codStatus in status)
            {
                listaStatus = listaStatus + codStatus.ToString().ToQuoted() + ", ";
            }
            listaStatus = listaStatus.Remove(listaStatus.Length - 2, 2);
            string query = string.Concat(new string[]
            {
                "SELECT * FROM ",
                tabela,
                " WHERE STATUS IN(",
                listaStatus,
                ") AND CODCOMANDA = ",
                codigoComanda.ToString(),
                " ORDER BY ID"
            });
            return PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
        }

        /// <summary>
        /// Items with status 1 or 3 from the main or aux table, ordered by ID. Used after reopening
        /// to reload the table the screens receive.
        /// </summary>
        public static DataTable GetItensComanda(int codigoComanda, bool auxiliar)
        {
            string tabela = auxiliar ? "CMTCOMANDAVDAAUX" : "CMTCOMANDAVDA";
            string query = string.Concat(new string[]
            {
                "SELECT * FROM ",
                tabela,
                " WHERE (STATUS = 1 OR STATUS = 3 )  AND CODCOMANDA = ",
                codigoComanda.ToString(),
                " ORDER BY ID"
            });
            return PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
        }

        /// <summary>
        /// Active (status 1) partial payments of the comanda, ordered by ID.
        /// </summary>
        public static DataTable GetPgtoParcialComanda(int codigoComanda)
        {
            string query = "SELECT * FROM CMTCOMANDAVDA_FORMAPGTO_PARCIAL WHERE (STATUS = 1 )  AND CODCOMANDA = " + codigoComanda.ToString() + " ORDER BY ID";
            return PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
        }

        /// <summary>
        /// The SQL turns a missing maximum into 1, so a comanda with no open items reports 1
        /// person. An exception also yields 1.
        /// </summary>
        public static int GetNrPessoasComanda(int codigoComanda)
        {
            int result = 1;
            string query = "SELECT isnull(MAX(NRPESSOAS),1) AS NRPESSOAS FROM CMTCOMANDAVDA WHERE STATUS IN (1,3) AND CODCOMANDA = " + codigoComanda.ToString();
            try
            {
                DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        result = ConvertType.ToInt32(dataRow["NRPESSOAS"]);
                    }
                }
            }
            catch
            {
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Rewrites one item by ID: new status, DTMOVTO set to the cash-opening date, and NRPESSOAS
        /// zeroed when asked. Items with status 0 are excluded by the WHERE clause. Failures are
        /// shown and logged, not thrown.
        /// </summary>
        public static void SetStatusItensComanda(int status, int id, bool zeraNumeroPessoas)
        {
            try
            {
                string text = "UPDATE CMTCOMANDAVDA SET ";
                if (zeraNumeroPessoas)
                {
                    text += "NRPESSOAS = 0, ";
                }
                // The date goes in as ToShortDateString text inside quotes, so its format follows
                // the terminal's culture.
                text = text + "DTMOVTO = '" + PDV.BL.bsPdv.AberturaCx.DataMovto.ToShortDateString() + "', STATUS = " + status.ToString() + " WHERE  STATUS <> 0 AND ID = " + id.ToString();
                PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery(text);
            }
            catch (Exception ex)
            {
                GBL.ExibirTelaMsg("Erro", new List<string>
                {
                    "Não foi possível mudar o status dos itens da " + FrmMenuComanda.nome + "."
                });
                FNC.GravaLogAviso("Falha ao mudar o status dos itens da comanda!\nSrc:" + ex.Source);
            }
        }

        /// <summary>
        /// Aligns DTMOVTO of the open items (status 1 or 3) of every listed comanda with the
        /// current cash-opening date. Only rows whose date differs are touched. [4, 9] becomes
        /// CODCOMANDA in (4, 9). A null or empty list does nothing.
        /// </summary>
        public static void SetDataMovimentoItensComanda(List<int> comandas)
        {
            try
            {
                if (comandas == null || !comandas.Any<int>())
                {
                    return;
                }
                string text = "\tupdate\tc set DTMOVTO = '" + PDV.BL.bsPdv.AberturaCx.DataMovto.ToShortDateString() + "' \tFROM\tCMTCOMANDAVDA as c \tWHERE\tSTATUS in (1, 3) \tAND\t\tCODCOMANDA in (" + string.Join(", ", comandas) + ") \tand\t\tDTMOVTO <> '" + PDV.BL.bsPdv.AberturaCx.DataMovto.ToShortDateString() + "' ";
                PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery(text);
            }
            catch (Exception ex)
            {
                GBL.ExibirTelaMsg("Erro", new List<string>
                {
                    "Não foi possível mudar a data de movimento dos itens da " + FrmMenuComanda.nome + "."
                });
                FNC.GravaLogAviso("Falha ao mudar a data de movimento dos itens da comanda!\nSrc:" + ex.Source);
            }
        }

        /// <summary>
        /// Statuses 0 and 2 also clear SENHA, and first remove the mesa link through the business
        /// object. If that removal throws, the status update is skipped and the error shown and
        /// logged.
        /// </summary>
        public static void SetStatusComanda(int codigoComanda, int status)
        {
            try
            {
                string limpaSenha = "";
                if (status == 0 || status == 2)
                {
                    limpaSenha = ", SENHA = null";
                    FrmMenuComanda.DeleteVinculoMesaComanda(codigoComanda);
                }
                // Example: status 2 for comanda 7 gives UPDATE CMTCOMANDAS SET STATUS = 2 , SENHA
                // = null WHERE CODCOMANDA = 7.
                string query = string.Format("UPDATE CMTCOMANDAS SET STATUS = {0} {1} WHERE CODCOMANDA = {2}", status, limpaSenha, codigoComanda);
                PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                GBL.ExibirTelaMsg("Erro", new List<string>
                {
                    "Não foi possível mudar o status da " + FrmMenuComanda.nome + "."
                });
                FNC.GravaLogAviso(string.Concat(new string[]
                {
                    "Falha ao mudar o status da ",
                    FrmMenuComanda.nome,
                    "!\nSrc:",
                    ex.Source
                }));
            }
        }

        private static void DeleteVinculoMesaComanda(int codigoComanda)
        {
            ComandaBO comandaBO = new ComandaBO(PDV.BL.bsPdv.dbLegacyComanda, PDV.BL.bsPdv.par);
            comandaBO.RemoverViculoMesaComanda(codigoComanda);
        }

        /// <summary>
        /// Reopens a comanda for editing and opens FrmComanda. Code 0 returns true without doing
        /// anything. A comanda in cobrança needs confirmation, and declining returns false.
        /// Existing items go back to status 1 and are reloaded; an empty comanda may instead ask
        /// for a people count. That count is written to the status 1 items after the editor closes.
        /// </summary>
        public static bool EditarComanda(DataTable itensComanda, int comanda, int mesa)
        {
            bool gravaNumPessoas = false;
            if (comanda != 0)
            {
                if (FrmMenuComanda.ComandaEmCobranca(comanda) && !GBL.ExibeTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, FrmMenuComanda.nome + " em cobrança, deseja reabrir?", false))
                {
                    return false;
                }
                // Each item is set back to status 1 with its own update. The table is then
                // reloaded so the editor sees the new statuses, and numPessoas is read from the
                // items.
                if (itensComanda.Rows.Count > 0)
                {
                    try
                    {
                        foreach (DataRow dataRow in itensComanda.Rows)
                        {
                            int id = ConvertType.ToInt32(dataRow["ID"]);
                            int status = 1;
                            FrmMenuComanda.SetStatusItensComanda(status, id, false);
                        }
                        itensComanda = FrmMenuComanda.GetItensComanda(comanda, false);
                        FrmMenuComanda.numPessoas = FrmMenuComanda.GetNrPessoasComanda(comanda);
                    }
                    catch (Exception ex)
                    {
                        FNC.GravaLogAviso("Falha ao editar a comanda. Falha ao alterar o status dos itens.\nSrc: " + ex.Source);
                        return false;
                    }
                }
                else if (PDV.BL.bsPdv.Parametros.PedeNumPessoasGerarFecharComanda == 1)
                {
                    // An empty comanda gets a people count only when
                    // PedeNumPessoasGerarFecharComanda is 1.
                    FrmMenuComanda.PedeNumeroPessoas(ref FrmMenuComanda.numPessoas);
                    gravaNumPessoas = true;
                }
                // Status 1 is written before the editor opens, so the comanda counts as open while
                // items are added.
                FrmMenuComanda.SetStatusComanda(comanda, 1);
                Window ownerWindow = GBL.GetOwnerWindow();
                FrmComanda frmComanda = new FrmComanda();
                if (ownerWindow != null)
                {
                    frmComanda.Owner = ownerWindow;
                }
                frmComanda.CodComanda = comanda;
                frmComanda.CodMesa = mesa;
                frmComanda.ItensComanda = itensComanda;
                frmComanda.ItensComandaAux = FrmMenuComanda.ItensComandaAux;
                // The editor is shown only if it has not flagged Sair while being set up.
                if (!frmComanda.Sair)
                {
                    frmComanda.ShowDialog();
                }
                // Only a count asked in this call is saved. numPessoas then goes back to 1, so
                // later GravarComanda calls for another comanda start from 1.
                if (gravaNumPessoas)
                {
                    FrmMenuComanda.GravaNumPessoas(FrmMenuComanda.numPessoas, comanda);
                    FrmMenuComanda.numPessoas = 1;
                }
            }
            return true;
        }

        /// <summary>
        /// Flags for a non-aux generation; PedirNumeroComanda then overrides BloqComandaFechada to
        /// false. A comanda already imported into the sale is refused before editing.
        /// </summary>
        public static void GerarMesa()
        {
            FrmMenuComanda.Auxiliar = false;
            FrmMenuComanda.BloqComandaFechada = false;
            FrmMenuComanda.ItensEmCobranca = false;
            FrmMenuComanda.BloqComandaSemItens = true;
            FrmMenuComanda.TipoImpressaoComanda = FrmMenuComanda.TipoImpressao.Consolidada;
            FrmMenuComanda.EmissaoLista = false;
            if (FrmMenuComanda.PedirNumeroComanda("Gerar "))
            {
                if (FrmMenuComanda.ValidaComandaFech(FrmMenuComanda.codigoComanda))
                {
                    FrmMenuComanda.EditarComanda(FrmMenuComanda.ItensComanda, FrmMenuComanda.codigoComanda, FrmMenuComanda.codigoMesa);
                }
            }
        }

        /// <summary>
        /// Aux mode: Auxiliar true makes later GravarComanda calls write to CMTCOMANDAVDAAUX. The
        /// status 1 aux items are loaded directly here, and the mesa code is passed as 0.
        /// </summary>
        public static void GerarMesaAuxiliar()
        {
            FrmMenuComanda.Auxiliar = true;
            FrmMenuComanda.BloqComandaFechada = false;
            FrmMenuComanda.ItensEmCobranca = false;
            FrmMenuComanda.BloqComandaSemItens = true;
            FrmMenuComanda.TipoImpressaoComanda = FrmMenuComanda.TipoImpressao.Consolidada;
            FrmMenuComanda.EmissaoLista = false;
            if (FrmMenuComanda.PedirNumeroComanda("Gerar "))
            {
                if (FrmMenuComanda.ValidaComandaFech(FrmMenuComanda.codigoComanda))
                {
                    FrmMenuComanda.dtItensComanda = PDV.BL.bsPdv.dbLegacy.GetDataTable("SELECT * FROM CMTCOMANDAVDAAUX WHERE CODCOMANDA = " + FrmMenuComanda.codigoComanda.ToString() + " AND STATUS = 1");
                    FrmMenuComanda.EditarComanda(FrmMenuComanda.dtItensComanda, FrmMenuComanda.codigoComanda, 0);
                }
            }
        }

        /// <summary>
        /// Needs the permite_transferir_mesa permission; the transfer itself happens in
        /// FrmTransfItemComanda.
        /// </summary>
        public static void TransferirItensComanda()
        {
            if (GBL.ExibeTelaPermissaoOperador("Transferência", TipoAcessoOperador.permite_transferir_mesa, true, true))
            {
                Window ownerWindow = GBL.GetOwnerWindow();
                FrmTransfItemComanda frmTransfItemComanda = new FrmTransfItemComanda();
                if (ownerWindow != null)
                {
                    frmTransfItemComanda.Owner = ownerWindow;
                }
                frmTransfItemComanda.ShowDialog();
            }
        }

        /// <summary>
        /// Prints the comanda list. After the number prompt it skips code 0 and mesas with linked
        /// comandas, then asks for the vendor. It refuses comandas already in the sale or with aux
        /// items but no main product, gets the people count, and reads the discount and
        /// PAGA_COUVERT. It then prints locally (dual printer, ECF, or neither) or on a remote
        /// printer, depending on MesaImprimeListaLocal.
        /// </summary>
        public static void EmitirLista()
        {
            if (FrmMenuComanda.PedirNumeroComanda("Emissão de Lista de "))
            {
                if (FrmMenuComanda.codigoComanda != 0 && !FrmMenuComanda.MesaPossuiComandasVinculadas(FrmMenuComanda.codigoComanda))
                {
                    // The vendor chosen here is also written into the sale and shown on the sale
                    // screen.
                    FrmMenuComanda.PedeVendedor();
                    // The vendor name is replaced by the one stored in imp_cad_vendedor; an id
                    // without a row leaves it empty.
                    FrmMenuComanda.VendedorLegacy vendedorLegacy = FrmMenuComanda.BuscarVendedorLegacy(PDV.BL.bsPdv.VendaPdv.Vendedor.IdVendedor);
                    PDV.BL.bsPdv.VendaPdv.Vendedor.Nome = vendedorLegacy.Nome;
                    if (FrmMenuComanda.ValidaComandaFech(FrmMenuComanda.codigoComanda))
                    {
                        // Aux items without a main product stop the emission with a message.
                        if (FrmMenuComanda.CmdPossuiAux(FrmMenuComanda.codigoComanda) && !FrmMenuComanda.CmdPossuiProdGeraAux(FrmMenuComanda.codigoComanda))
                        {
                            PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                            {
                                "Esta " + FrmMenuComanda.nome + " possui produtos auxiliares, mas não possui o produto principal." + Environment.NewLine + "Favor verificar!"
                            });
                        }
                        else
                        {
                            // Largest NRPESSOAS among open items: 1 when none is set, 0 on error.
                            int nrPessoas = FrmMenuComanda.VerificarNumPessoasComanda(FrmMenuComanda.codigoComanda);
                            // When people are mandatory and seats are not printed, cancelling this
                            // prompt stops the emission.
                            if (PDV.BL.bsPdv.Pdv.ObrigaNumPessoaMesa && !PDV.BL.bsPdv.Parametros.ImprimeMesaLugar && !FrmMenuComanda.PedeNumeroPessoas(ref nrPessoas))
                            {
                                return;
                            }
                            try
                            {
                                string query = "SELECT VLRDESCONTO, PERCDESCONTO, PAGA_COUVERT FROM CMTCOMANDAS WHERE CODCOMANDA = " + FrmMenuComanda.codigoComanda.ToString();
                                DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                                decimal desconto = 0m;
                                decimal percDesconto = 0m;
                                // Rows[0] is read before the null check, so a comanda without a
                                // CMTCOMANDAS row throws here and the catch below shows the error.
                                bool pagaCouver = ConvertType.ToBool(dataTable.Rows[0]["PAGA_COUVERT"]);
                                if (dataTable != null)
                                {
                                    foreach (DataRow dataRow in dataTable.Rows)
                                    {
                                        desconto = ConvertType.ToDecimal(dataRow["VLRDESCONTO"]);
                                        percDesconto = ConvertType.ToDecimal(dataRow["PERCDESCONTO"]);
                                    }
                                }
                                if (PDV.BL.bsPdv.Pdv.MesaImprimeListaLocal)
                                {
                                    PctOrigem gerenOrigem = new PctOrigem();
                                    // DefinirOrigem and DefinirLayoutFechamento take
                                    // codigoComanda, Auxiliar and TipoImpressaoComanda from the
                                    // statics.
                                    FrmMenuComanda.DefinirOrigem(ref gerenOrigem);
                                    LayoutImpressao.LayoutFechamento layoutFechamento = new LayoutImpressao.LayoutFechamento();
                                    FrmMenuComanda.DefinirLayoutFechamento(ref layoutFechamento, nrPessoas, desconto, percDesconto, gerenOrigem);
                                    PDV.BL.Classes.GeraImpressao geraImpressao = new PDV.BL.Classes.GeraImpressao(PDV.BL.bsPdv.dbLegacyComanda, PDV.BL.bsPdv.DUALBLO.It_ecnf, false);
                                    // The couvert and consumação products are looked up by their
                                    // configured barcodes and cached in paramCouvertConsumacao. A
                                    // failed lookup resets the cache to null, so the next emission
                                    // tries again.
                                    if ((PDV.BL.bsPdv.paramCouvertConsumacao.produtoCouvert == null) && (!string.IsNullOrEmpty(PDV.BL.bsPdv.Parametros.CodBarraComplCouvert)))
                                    {
                                        PDV.BL.bsPdv.paramCouvertConsumacao.produtoCouvert = new Draberix.Solus.Prod();
                                        if (!PDV.BL.bsPdv.FProd.BuscaProduto(ref PDV.BL.bsPdv.paramCouvertConsumacao.produtoCouvert, PDV.BL.bsPdv.Parametros.CodBarraComplCouvert))
                                        {
                                            PDV.BL.bsPdv.paramCouvertConsumacao.produtoCouvert = null;
                                        }
                                    }
                                    if ((PDV.BL.bsPdv.paramCouvertConsumacao.produtoConsumacao == null) && (!string.IsNullOrEmpty(PDV.BL.bsPdv.Parametros.CodBarraComplConsumacao)))
                                    {
                                        PDV.BL.bsPdv.paramCouvertConsumacao.produtoConsumacao = new Draberix.Solus.Prod();
                                        if (!PDV.BL.bsPdv.FProd.BuscaProduto(ref PDV.BL.bsPdv.paramCouvertConsumacao.produtoConsumacao, PDV.BL.bsPdv.Parametros.CodBarraComplConsumacao))
                                        {
                                            PDV.BL.bsPdv.paramCouvertConsumacao.produtoConsumacao = null;
                                        }
                                    }
                                    List<string> list = new List<string>();
                                    // Dual printer: when Fechamento succeeds and returns lines,
                                    // the comanda is moved to status 3, repeating on failure while
                                    // the operator answers yes. This path passes Pacote.Aux; the
                                    // other paths pass somenteAuxiliar.
                                    if (PDV.BL.bsPdv.Pdv.UsaDual)
                                    {
                                        if (geraImpressao.Fechamento(layoutFechamento, PDV.BL.bsPdv.paramCouvertConsumacao, out list, true, FrmMenuComanda.somenteAuxiliar, pagaCouver, PDV.BL.bsPdv.Parametros.CalcVlrLiquidoTxServico.ToBool()) && list.Count > 0)
                                        {
                                            bool statusAlterado;
                                            do
                                            {
                                                // Status 3 is written with the package's comanda
                                                // number and people count.
                                                statusAlterado = geraImpressao.setStatusComanda(layoutFechamento.Pacote.NrMesa, 3, layoutFechamento.Pacote.NrPessoas, layoutFechamento.Pacote.Aux);
                                            }
                                            while (!statusAlterado && PDV.BL.bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro ao alterar Status da comanda \n Deseja tentar novamente ?", false));
                                        }
                                    }
                                    else if (PDV.BL.bsPdv.Pdv.UsaEcf)
                                    {
                                        // ECF: training mode is left before printing and entered
                                        // again afterwards, whatever the result.
                                        bool modoTreinamentoAtivo = PDV.BL.Status.ModoTreinamentoAtivo;
                                        if (modoTreinamentoAtivo)
                                        {
                                            PDV.BL.bsPdv.ModoTreinamentoSair();
                                        }
                                        if (geraImpressao.Fechamento(layoutFechamento, PDV.BL.bsPdv.paramCouvertConsumacao, out list, false, FrmMenuComanda.somenteAuxiliar, pagaCouver, PDV.BL.bsPdv.Parametros.CalcVlrLiquidoTxServico.ToBool()))
                                        {
                                            if (list.Count > 0)
                                            {
                                                bool statusAlterado;
                                                do
                                                {
                                                    // The status change comes first. The list goes to
                                                    // the ECF only after it succeeds, with its own retry
                                                    // loop until the return code is 1 or the operator
                                                    // declines.
                                                    statusAlterado = geraImpressao.setStatusComanda(layoutFechamento.Pacote.NrMesa, 3, layoutFechamento.Pacote.NrPessoas, FrmMenuComanda.somenteAuxiliar);
                                                    if (statusAlterado)
                                                    {
                                                        bool impresso = false;
                                                        do
                                                        {
                                                            Draberix.Automacao.ECF.RetornoIF retornoIF = PDV.BL.bsPdv.ImprimeRG(list.ToArray(), true, false);
                                                            if (retornoIF.Retorno.Codigo == 1)
                                                            {
                                                                impresso = true;
                                                            }
                                                        }
                                                        while (!impresso && PDV.BL.bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro na impressão da lista \n Deseja tentar novamente ?", false));
                                                    }
                                                }
                                                while (!statusAlterado && PDV.BL.bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro ao alterar Status da comanda \n Deseja tentar novamente ?", false));
                                            }
                                            else
                                            {
                                                GBL.ExibirTelaMsg("Erro", new List<string>
                                                {
                                                    "Erro ao gerar a lista da " + FrmMenuComanda.nome + " " + FrmMenuComanda.codigoComanda.ToString() + "."
                                                });
                                            }
                                        }
                                        if (modoTreinamentoAtivo)
                                        {
                                            PDV.BL.bsPdv.ModoTreinamentoEntrar();
                                        }
                                    }
                                    else
                                    {
                                        // Neither dual printer nor ECF: only the status change to
                                        // 3 happens here.
                                        bool statusAlterado;
                                        do
                                        {
                                            statusAlterado = geraImpressao.setStatusComanda(layoutFechamento.Pacote.NrMesa, 3, layoutFechamento.Pacote.NrPessoas, FrmMenuComanda.somenteAuxiliar);
                                        }
                                        while (!statusAlterado && PDV.BL.bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro ao alterar Status da comanda \n Deseja tentar novamente ?", false));
                                    }
                                }
                                else
                                {
                                    // Remote printing. With no configured printers a message is
                                    // shown; with several the operator picks one in the dialog;
                                    // with exactly one it is used without asking.
                                    FrmListaImpressaoRemota frmListaImpressaoRemota = new FrmListaImpressaoRemota();
                                    Window ownerWindow = GBL.GetOwnerWindow();
                                    frmListaImpressaoRemota.Owner = ownerWindow;
                                    if (!(frmListaImpressaoRemota.Impressoras.Count > 0))
                                    {
                                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                                        {
                                            "Não existem impressoras remotas configuradas."
                                        });
                                    }
                                    else
                                    {
                                        if (frmListaImpressaoRemota.Impressoras.Count > 1)
                                        {
                                            if (frmListaImpressaoRemota.ShowDialog().Value && frmListaImpressaoRemota.impressoraSelecionada != null)
                                            {
                                                Draberix.Solus.mdImpRemota impRemotaSelecionada = new Draberix.Solus.mdImpRemota();
                                                impRemotaSelecionada.CodImpRemota = frmListaImpressaoRemota.impressoraSelecionada.Codigo;
                                                impRemotaSelecionada.Descricao = frmListaImpressaoRemota.impressoraSelecionada.Descricao;
                                                impRemotaSelecionada.Interpretador = frmListaImpressaoRemota.impressoraSelecionada.Interpretador;
                                                impRemotaSelecionada.Porta = frmListaImpressaoRemota.impressoraSelecionada.Porta;
                                                // Vendor name, people count, discounts and
                                                // TipoImpressaoLista go to the remote print; a
                                                // failure is only logged.
                                                if (!PDV.Classes.ImpressaoRemota.Fechamento(FrmMenuComanda.codigoComanda, PDV.BL.bsPdv.VendaPdv.Vendedor.Nome, nrPessoas, FrmMenuComanda.somenteAuxiliar, impRemotaSelecionada, desconto, percDesconto, FrmMenuComanda.TipoImpressaoLista))
                                                {
                                                    FNC.GravaLogAviso("Erro na função ImpressaoRemota.Fechamento, emissão de lista não executada.");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            Draberix.Solus.mdImpRemota impRemotaUnica = new Draberix.Solus.mdImpRemota();
                                            impRemotaUnica.CodImpRemota = frmListaImpressaoRemota.Impressoras[0].Codigo;
                                            impRemotaUnica.Descricao = frmListaImpressaoRemota.Impressoras[0].Descricao;
                                            impRemotaUnica.Interpretador = frmListaImpressaoRemota.Impressoras[0].Interpretador;
                                            impRemotaUnica.Porta = frmListaImpressaoRemota.Impressoras[0].Porta;
                                            if (!PDV.Classes.ImpressaoRemota.Fechamento(FrmMenuComanda.codigoComanda, PDV.BL.bsPdv.VendaPdv.Vendedor.Nome, nrPessoas, FrmMenuComanda.somenteAuxiliar, impRemotaUnica, desconto, percDesconto, FrmMenuComanda.TipoImpressaoLista))
                                            {
                                                FNC.GravaLogAviso("Erro na função ImpressaoRemota.Fechamento, emissão de lista não executada.");
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                                {
                                    "Erro ao emitir a lista : " + ex.Message + "."
                                });
                            }
                        }
                    }
                }
                // Cleared after every accepted prompt, except when the people-count prompt above
                // returns early.
                FrmMenuComanda.somenteAuxiliar = false;
            }
        }

        /// <summary>
        /// Partial payment of one comanda, relying on ItensComanda filled by ValidarComanda during
        /// the prompt. A comanda in cobrança must be reopened first. Without items it shows a
        /// message; otherwise FrmPgtoParcialMesa receives the items, the people count and the
        /// earlier partial payments.
        /// </summary>
        public static void PagarParcial()
        {
            // Clears list mode so the prompt runs in plain mode.
            FrmMenuComanda.EmissaoLista = false;
            if (FrmMenuComanda.PedirNumeroComanda("Pagamento Parcial "))
            {
                if (FrmMenuComanda.ValidaComandaFech(FrmMenuComanda.codigoComanda))
                {
                    if (FrmMenuComanda.codigoComanda != 0)
                    {
                        bool emCobranca = FrmMenuComanda.ComandaEmCobranca(FrmMenuComanda.codigoComanda);
                        // Continues when the comanda is not in cobrança or the operator confirms
                        // reopening it; a declined reopen ends with no message.
                        if (!emCobranca || GBL.ExibeTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, FrmMenuComanda.nome + " em cobrança, deseja reabrir?", false))
                        {
                            if (FrmMenuComanda.ItensComanda.Rows?.Count > 0)
                            {
                                // Reopening puts every item and the comanda back at status 1 and
                                // reloads ItensComanda before the dialog.
                                if (emCobranca)
                                {
                                    foreach (DataRow dataRow in FrmMenuComanda.ItensComanda.Rows)
                                    {
                                        int id = ConvertType.ToInt32(dataRow["ID"]);
                                        int status = 1;
                                        FrmMenuComanda.SetStatusItensComanda(status, id, false);
                                    }
                                    FrmMenuComanda.SetStatusComanda(FrmMenuComanda.codigoComanda, 1);
                                    FrmMenuComanda.ItensComanda = FrmMenuComanda.GetItensComanda(FrmMenuComanda.codigoComanda, false);
                                }
                                // Earlier partial payments and the people count are read fresh
                                // from the database.
                                DataTable pgtoParcialComanda = FrmMenuComanda.GetPgtoParcialComanda(FrmMenuComanda.codigoComanda);
                                FrmMenuComanda.numPessoas = FrmMenuComanda.GetNrPessoasComanda(FrmMenuComanda.codigoComanda);
                                Window ownerWindow = GBL.GetOwnerWindow();
                                FrmPgtoParcialMesa frmPgtoParcialMesa = new FrmPgtoParcialMesa();
                                if (ownerWindow != null)
                                {
                                    frmPgtoParcialMesa.Owner = ownerWindow;
                                }
                                frmPgtoParcialMesa.CodComanda = FrmMenuComanda.codigoComanda;
                                frmPgtoParcialMesa.CodMesa = FrmMenuComanda.codigoMesa;
                                frmPgtoParcialMesa.ItensComanda = FrmMenuComanda.ItensComanda;
                                frmPgtoParcialMesa.NumeroPessoas = FrmMenuComanda.numPessoas;
                                frmPgtoParcialMesa.PgtosParciais = pgtoParcialComanda;
                                // Load runs after all the properties above are set and before the
                                // dialog opens.
                                frmPgtoParcialMesa.Load();
                                frmPgtoParcialMesa.ShowDialog();
                                return;
                            }
                            PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                            {
                                "Comanda/Mesa não possui itens!"
                            });
                            return;
                        }
                    }
                    else
                    {
                        // Code 0 reaches this branch and gets the invalid message.
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                        {
                            "Comanda/Mesa inválida!"
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Opens the vendor dialog. A chosen vendor is converted into the sale and its name shown
        /// on the sale screen; no choice puts an empty CadVendedor into the sale.
        /// </summary>
        private static void PedeVendedor()
        {
            FrmVendedor frmVendedor = new FrmVendedor();
            frmVendedor.TelaTransparente = false;
            frmVendedor.SetTransparentBackground();
            Window ownerWindow = GBL.GetOwnerWindow();
            if (ownerWindow != null)
            {
                frmVendedor.Owner = ownerWindow;
            }
            frmVendedor.ShowDialog();
            if (frmVendedor.Vendedor != null)
            {
                PDV.BL.bsPdv.VendaPdv.Vendedor = PDV.BL.FNC.Converte(frmVendedor.Vendedor);
                GBL.FrmVendaREF.txbNomeVendedor.Text = PDV.BL.bsPdv.VendaPdv.Vendedor.Nome;
                GBL.FrmVendaREF.SetaVendedor_UI(PDV.BL.bsPdv.VendaPdv.Vendedor.Nome);
                return;
            }
            PDV.BL.bsPdv.VendaPdv.Vendedor = new CadVendedor();
            GBL.FrmVendaREF.txbNomeVendedor.Text = PDV.BL.bsPdv.VendaPdv.Vendedor.Nome;
            GBL.FrmVendaREF.SetaVendedor_UI(PDV.BL.bsPdv.VendaPdv.Vendedor.Nome);
        }

        /// <summary>
        /// Fills the print package and layout from the statics and parameters: NrMesa takes
        /// codigoComanda, Aux takes Auxiliar, and header and footer texts come from the parameters.
        /// </summary>
        public static void DefinirLayoutFechamento(ref LayoutImpressao.LayoutFechamento Fechamento, int numPessoas, decimal desconto, decimal percDesconto, PctOrigem origem)
        {
            Fechamento.Pacote = new PctFechamento();
            Fechamento.Pacote.NrMesa = FrmMenuComanda.codigoComanda;
            Fechamento.Pacote.NrPessoas = numPessoas;
            Fechamento.Pacote.Aux = FrmMenuComanda.Auxiliar;
            Fechamento.Pacote.VlrDesconto = desconto;
            Fechamento.Pacote.PercDesconto = percDesconto;
            Fechamento.Pacote.Origem = origem;
            Fechamento.ImprimeSinalSonoro = false;
            Fechamento.TituloCabecalho = FrmMenuComanda.nome;
            Fechamento.NumAvanco = 5;
            Fechamento.CabecalhoNF = PDV.BL.bsPdv.Parametros.MsgCabecalhoNf;
            Fechamento.Observacao = PDV.BL.bsPdv.Parametros.MsgPromoEmissaoLista;
            Fechamento.RodapeNF = PDV.BL.bsPdv.Parametros.MsgRodapeNf;
            Fechamento.ExibeLugares = PDV.BL.bsPdv.Parametros.ImprimeMesaLugar;
            Fechamento.TextoTaxaServico = "";
            // AsString gives the member name, for example Detalhada, and Enum.Parse must find the
            // same name in enmTipoImpressao.
            string name = FrmMenuComanda.TipoImpressaoComanda.AsString();
            Fechamento.TipoImpressao = (Draberix.Solus.Comanda.enmTipoImpressao)Enum.Parse(typeof(Draberix.Solus.Comanda.enmTipoImpressao), name);
        }

        /// <summary>
        /// Identifies the point of sale for the print package. CodPdv text is converted to an
        /// integer, and Codigo is the current comanda.
        /// </summary>
        public static void DefinirOrigem(ref PctOrigem Origem)
        {
            int idOrigem = PDV.BL.bsPdv.Pdv.IdOrigem;
            Origem.IdentificadorPV = ConvertType.ToInt32(PDV.BL.bsPdv.Pdv.CodPdv);
            Origem.IdCdOrigem = idOrigem;
            Origem.Descricao = PDV.BL.bsPdv.Pdv.Descricao;
            Origem.PontoVenda = "PDV";
            Origem.Codigo = FrmMenuComanda.codigoComanda;
        }

        /// <summary>
        /// Asks for a whole number of people, at least 1, up to three digits, Esc allowed, starting
        /// from the current value. The ref value is overwritten with the prompt's value whatever
        /// the prompt returned. An exception is logged and false returned.
        /// </summary>
        public static bool PedeNumeroPessoas(ref int numPessoas)
        {
            bool result = false;
            try
            {
                ParamPedeValor paramPedeValor = new ParamPedeValor();
                paramPedeValor.permiteEsc = true;
                paramPedeValor.textoSolicitacao = "Nº de pessoas:";
                paramPedeValor.valor = numPessoas.ToDecimal();
                paramPedeValor.qtdCasaDecimal = 0;
                paramPedeValor.vlrMinPermitido = 1m;
                paramPedeValor.TamanhoMaximo = 3;
                result = GBL.PedeValor(paramPedeValor, "", 0);
                numPessoas = ConvertType.ToInt32(paramPedeValor.valor);
            }
            catch
            {
                FNC.GravaLogAviso("Erro ao pedir o nº de pessoas.");
            }
            return result;
        }

        /// <summary>
        /// Counts open main items (status 1 or 3) whose product has PRODGERAAUX = 'S'. True when
        /// the count is not zero; false on error.
        /// </summary>
        public static bool CmdPossuiProdGeraAux(int codigoComanda)
        {
            bool result = false;
            try
            {
                string query = "SELECT COUNT(C.CODBARRA) AS CONT FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA WHERE (C.STATUS  = '1' OR C.STATUS = '3') AND P.PRODGERAAUX = 'S' AND C.CODCOMANDA = " + codigoComanda.ToString();
                DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        result = (ConvertType.ToInt32(dataRow["CONT"]) != 0);
                    }
                }
            }
            catch
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// Same count without the PRODGERAAUX filter: true when any open main item joins to a
        /// product.
        /// </summary>
        public static bool CmdPossuiProd(int codigoComanda)
        {
            bool result = false;
            try
            {
                string query = "SELECT COUNT(C.CODBARRA) AS CONT FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA WHERE (C.STATUS  = '1' OR C.STATUS = '3')  AND C.CODCOMANDA = " + codigoComanda.ToString();
                DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        result = (ConvertType.ToInt32(dataRow["CONT"]) != 0);
                    }
                }
            }
            catch
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// True when the comanda has any aux item with status 1 or 3; false on error.
        /// </summary>
        private static bool CmdPossuiAux(int codigoComanda)
        {
            bool result = false;
            try
            {
                string query = "SELECT COUNT(ID) CONT FROM CMTCOMANDAVDAAUX WHERE (STATUS = 1 OR STATUS = 3) AND CODCOMANDA = " + codigoComanda.ToString();
                DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        result = (ConvertType.ToInt32(dataRow["CONT"]) != 0);
                    }
                }
            }
            catch
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// Writes one item with status 1 into the main or aux table and returns its ID through ref.
        /// Money values get 2 decimals and any comma becomes a dot, so a value rendered 12,50 goes
        /// in as 12.50. Any exception shows a connection message, is logged and returns false.
        /// </summary>
        public static bool GravarComanda(ref int ID, int CodComanda, string CodBarra, int CodVendedor, int Terminal, decimal VlrVenda, decimal Qtde, decimal VlrTotal, int idMontagem, int idEmbalagem, string codbarraEmbalagem, int idEmbPai, bool produtoComandadia, string obs)
        {
            try
            {
                // An empty package barcode is written as 0, because this value is placed in the
                // SQL without quotes.
                codbarraEmbalagem = (codbarraEmbalagem.IsNullOrEmpty<char>() ? "0" : codbarraEmbalagem);
                string comandaDia = produtoComandadia ? "1" : "0";
                // Date and hour come from the database server clock, not the terminal.
                DateTime dateTimeServer = PDV.BL.bsPdv.dbLegacy.GetDateTimeServer();
                string hora = dateTimeServer.TimeOfDay.ToString();
                // The main-table branch returns before the aux branch, so exactly one table is
                // written per call.
                if (!FrmMenuComanda.Auxiliar)
                {
                    // The new ID is max(id) + 1 computed here, then copied into idcontrol before
                    // the insert.
                    DataSet dataSet = PDV.BL.bsPdv.dbLegacy.GetDataSet("select max(id) as ID from cmtcomandavda");
                    ID = dataSet.GetCell<int>(0) + 1;
                    string query = "update idcontrol set valorid = " + ID.ToString() + " where nometabela = 'cmtcomandavda'";
                    PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery(query);
                    // NRPESSOAS takes the static numPessoas, DTMOVTO the cash-opening date, and
                    // LUGARMESA is 0.
                    query = string.Concat(new object[]
                    {
                        "insert into CMTCOMANDAVDA  (ID, CODCOMANDA, CODBARRA, CODVENDEDOR, DATA, HORA, TERMINAL, STATUS, PRECOVENDA, QTDE, VLRTOTAL, DTMOVTO, LUGARMESA, NRPESSOAS, IDMONTAGEM, IDEMBALAGEM, CODBARRA_EMBALAGEM, ID_EMBALAGEM_PAI, PRODUTOCOMANDADIA,obs) values(",
                        ID,
                        ", ",
                        CodComanda,
                        ", '",
                        FrmMenuComanda.EscaparTextoSql(CodBarra),
                        "', ",
                        CodVendedor,
                        ", ",
                        PDV.BL.bsPdv.dbLegacy.GetStrDbValue(DbType.DateTime, dateTimeServer),
                        ", '",
                        hora,
                        "', ",
                        Terminal,
                        ", ",
                        1,
                        ", ",
                        VlrVenda.ToDecimalFormat(2).Replace(",", "."),
                        ", ",
                        Qtde.ToDecimalFormat(PDV.BL.bsPdv.SYS_NUM_DEC_QTDE).Replace(",", "."),
                        ", ",
                        VlrTotal.ToDecimalFormat(2).Replace(",", "."),
                        ", ",
                        PDV.BL.bsPdv.dbLegacy.GetStrDbValue(DbType.DateTime, PDV.BL.bsPdv.AberturaCx.DataMovto),
                        ", ",
                        0,
                        ", ",
                        FrmMenuComanda.numPessoas,
                        ", ",
                        idMontagem,
                        ", ",
                        idEmbalagem,
                        ", ",
                        codbarraEmbalagem,
                        ", ",
                        idEmbPai,
                        ", ",
                        comandaDia,
                        ",'",
                        FrmMenuComanda.EscaparTextoSql(obs),
                        "' )"
                    });
                    PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery(query);
                    return true;
                }
                if (FrmMenuComanda.Auxiliar)
                {
                    DataSet dataSetAux = PDV.BL.bsPdv.dbLegacy.GetDataSet("select max(id) as ID from cmtcomandavdaAux");
                    ID = dataSetAux.GetCell<int>(0) + 1;
                    string queryAux = "update idcontrol set valorid = " + ID.ToString() + " where nometabela = 'cmtcomandavdaAux'";
                    PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery(queryAux);
                    // The aux insert quotes the barcode with ToQuoted, formats quantity with 3
                    // decimals and has fewer columns than the main table.
                    queryAux = string.Concat(new object[]
                    {
                        "insert into CMTCOMANDAVDAAUX  (ID, CODCOMANDA, CODBARRA, CODVENDEDOR, DATA, HORA, TERMINAL, STATUS, PRECOVENDA, QTDE, VLRTOTAL, LUGARMESA, IDMONTAGEM, IDEMBALAGEM) values(",
                        ID,
                        ", ",
                        CodComanda,
                        ", ",
                        CodBarra.ToQuoted(),
                        ", ",
                        CodVendedor,
                        ", ",
                        PDV.BL.bsPdv.dbLegacy.GetStrDbValue(DbType.DateTime, dateTimeServer),
                        ", '",
                        hora,
                        "', ",
                        Terminal,
                        ", ",
                        1,
                        ", ",
                        VlrVenda.ToDecimalFormat(2).Replace(",", "."),
                        ", ",
                        Qtde.ToDecimalFormat(3).Replace(",", "."),
                        ", ",
                        VlrTotal.ToDecimalFormat(2).Replace(",", "."),
                        ", ",
                        0,
                        ", ",
                        idMontagem,
                        ", ",
                        idEmbalagem,
                        ")"
                    });
                    PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery(queryAux);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    "Erro ao gravar item." + Environment.NewLine + "Verifique a conexão com o Servidor."
                });
                FNC.GravaLogAviso(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets NRPESSOAS on status 1 items only; a failure is logged with the values used.
        /// </summary>
        public static void GravaNumPessoas(int numPessoas, int codComanda)
        {
            try
            {
                string text = " UPDATE CMTCOMANDAVDA SET NRPESSOAS = " + numPessoas.ToString() + " WHERE CODCOMANDA = " + codComanda.ToString() + " AND STATUS = 1";
                PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery(text);
            }
            catch
            {
                FNC.GravaLogAviso(string.Concat(new string[]
                {
                    "Erro ao gravar numero de pessoas CMTCOMANDDAVDA numPessoas =",
                    numPessoas.ToString(),
                    " and codcomanda = ",
                    codComanda.ToString()
                }));
            }
        }

        /// <summary>
        /// Reads the auxiliar column from the local product tables by barcode. True only when a row
        /// exists and its first cell is 1.
        /// </summary>
        public static bool ProdEAuxiliar(string CodBarra)
        {
            bool result = false;
            DataSet dataSet = PDV.BL.bsPdv.dbLocal.GetDataSet("SELECT auxiliar FROM cad_produto p, cad_produto_codbarra cb WHERE p.id_produto = cb.id_produto and cb.cod_barra = " + CodBarra.ToQuoted());
            if (dataSet.Tables[0].Rows.Count > 0 && dataSet.GetCell<int>(0) == 1)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// True only when CMTCOMANDAS.STATUS is 3; a missing row leaves 0 and gives false. There is
        /// no try block, so database errors reach the caller.
        /// </summary>
        public static bool ComandaEmCobranca(int codigoComanda)
        {
            string query = "SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = " + codigoComanda.ToString();
            int status = 0;
            DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    status = ConvertType.ToInt32(dataRow["STATUS"]);
                }
            }
            return status == 3;
        }

        /// <summary>
        /// True when any partial payment with status 1 exists for the comanda.
        /// </summary>
        public static bool ComandaEmPagamentoParcial(int codigoComanda)
        {
            string query = "SELECT STATUS FROM CMTCOMANDAVDA_FORMAPGTO_PARCIAL WHERE STATUS = 1 AND  CODCOMANDA = " + codigoComanda.ToString();
            DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
            if (dataTable != null)
            {
                return dataTable.Rows.Count > 0;
            }
            return false;
        }

        /// <summary>
        /// True when the comanda has a main item with status 3; code 0 and errors give false.
        /// </summary>
        public static bool VerificarItensEmCobranca(int codigoComanda)
        {
            bool result = false;
            try
            {
                if (codigoComanda != 0)
                {
                    string query = "SELECT * FROM CMTCOMANDAVDA WHERE CODCOMANDA = '" + codigoComanda.ToString() + "' AND STATUS = '3'";
                    DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso("Falha ao verificar os itens em cobrança!\nSrc: " + ex.Source);
            }
            return result;
        }

        /// <summary>
        /// Returns the largest NRPESSOAS of items with status 1 or 3, or 1 when the SQL finds none.
        /// Code 0 or an error returns 0.
        /// </summary>
        public static int VerificarNumPessoasComanda(int codigoComanda)
        {
            int result = 0;
            try
            {
                if (codigoComanda != 0)
                {
                    string query = "SELECT ISNULL(MAX(NRPESSOAS),1) AS NRPESSOAS FROM CMTCOMANDAVDA WHERE CODCOMANDA = '" + codigoComanda.ToString() + "' AND STATUS IN( '1', '3')";
                    DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        result = dataTable.GetRowCell<int>(0, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso("Falha ao verificar numero de pessoas da comanda exceção : " + ex.Source);
            }
            return result;
        }

        /// <summary>
        /// Returns the HABILITADO text, read by callers as 'S' or 'N'. An empty string means no
        /// row, or an error handed to FNC.TratarErro.
        /// </summary>
        public static string ComandaHabilitada(int codigoComanda)
        {
            string result = string.Empty;
            try
            {
                string query = "SELECT HABILITADO FROM CMTCOMANDAS WHERE CODCOMANDA = " + codigoComanda.ToString();
                DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        result = dataRow["HABILITADO"].AsString();
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
            return result;
        }

        /// <summary>
        /// True for status 1 or 3; a missing row or an error gives false.
        /// </summary>
        public static bool ComandaAberta(int codigoComanda)
        {
            int status = 0;
            try
            {
                string query = "SELECT  STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = " + codigoComanda.ToString();
                DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    status = dataTable.GetRowCell<int>(0, "STATUS");
                }
                if ((status == 1 || status == 3))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
            return false;
        }

        /// <summary>
        /// True only when the local product with this barcode has GERA_AUXILIAR = 1.
        /// </summary>
        public static bool ProdGeraAuxiliar(string CodBarra)
        {
            DataSet dataSet = PDV.BL.bsPdv.dbLocal.GetDataSet("SELECT P.GERA_AUXILIAR FROM CAD_PRODUTO P, CAD_PRODUTO_CODBARRA B WHERE B.COD_BARRA = " + CodBarra.ToQuoted() + " AND B.ID_PRODUTO = P.ID_PRODUTO");
            return dataSet.Tables[0].Rows.Count > 0 && dataSet.GetCell<int>(0) == 1;
        }

        /// <summary>
        /// With mesas in use, the cash can close with open mesas only if FechaPdvMesaAberta allows
        /// it; otherwise any open comanda item blocks closing. '%' makes the LIKE in
        /// ComandaVdaAberta match every comanda.
        /// </summary>
        public static bool PodeFecharCaixa()
        {
            if (PDV.BL.bsPdv.Pdv.UsaMesa)
            {
                if (PDV.BL.bsPdv.Pdv.FechaPdvMesaAberta)
                {
                    return true;
                }
                if (FrmMenuComanda.ComandaVdaAberta("%"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Counts items not in status 0 of enabled comandas with status 1 whose code matches the
        /// LIKE pattern. False when the connection fails, the count is zero, or an exception
        /// occurs.
        /// </summary>
        public static bool ComandaVdaAberta(string CodComanda)
        {
            bool result;
            try
            {
                if (FNC.TentarConectarDbLegacy(true))
                {
                    // Only quotes are escaped, so '%' and '_' keep their LIKE meaning.
                    DataSet dataSet = PDV.BL.bsPdv.dbLegacy.GetDataSet(" SELECT COUNT(V.CODCOMANDA) FROM CMTCOMANDAVDA V INNER JOIN CMTCOMANDAS C ON C.CODCOMANDA = V.CODCOMANDA AND C.HABILITADO = 'S' WHERE V.STATUS <> 0  AND C.STATUS = 1 AND V.CODCOMANDA LIKE '" + FrmMenuComanda.EscaparTextoSql(CodComanda) + "'");
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        int quantidade = dataSet.GetCell<int>();
                        if (quantidade > 0)
                        {
                            return true;
                        }
                    }
                    result = false;
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Used after a transfer. Reads the item by ID; when it belongs to a montagem (IDMONTAGEM
        /// &gt; 0), IDMONTAGEM is zeroed on every status 1 item of that comanda with the same id.
        /// Errors are only logged.
        /// </summary>
        public static void setIdMontagemTransferencia(int idOrigem)
        {
            try
            {
                DataSet dataSet = PDV.BL.bsPdv.dbLegacy.GetDataSet(" SELECT CODCOMANDA, IDMONTAGEM FROM CMTCOMANDAVDA  WHERE ID = '" + idOrigem.ToString() + "'");
                if (Draberix.Class.ConvertValue.ToInt("IDMONTAGEM", dataSet) > 0)
                {
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery(" UPDATE CMTCOMANDAVDA  SET IDMONTAGEM = '0' WHERE CODCOMANDA = " + dataSet.GetRowCell<string>(i, "CODCOMANDA").ToQuoted() + " AND STATUS = '1'  AND IDMONTAGEM = " + dataSet.GetRowCell<string>(i, "IDMONTAGEM").ToQuoted());
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso("Ocorreu uma falha ao 'Setar' o Id da montagem, entre uma transferência de comandas!\nSrc:" + ex.Message);
            }
        }

        /// <summary>
        /// Digits pass. Any other character is blocked except a first '.', so typing 12.3. keeps
        /// 12.3.
        /// </summary>
        private static void BloquearTexto(object sender, TextCompositionEventArgs e)
        {
            if (!e.Text.IsNumber())
            {
                e.Handled = true;
                // sender is the TextBox; its current text decides whether a dot is still allowed.
                if (e.Text.Equals(".") && !((TextBox)sender).Text.Contains("."))
                {
                    e.Handled = false;
                }
            }
        }

        /// <summary>
        /// T opens FrmTipoImpressao. A confirmed choice updates the prompt's message when the
        /// sender is FrmPedeString, becomes TipoImpressaoLista and is saved. The key is marked
        /// handled, so the letter never reaches the input.
        /// </summary>
        private static void AtalhosEmissaoLista(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.T)
            {
                Window ownerWindow = GBL.GetOwnerWindow();
                FrmTipoImpressao frmTipoImpressao = new FrmTipoImpressao();
                if (ownerWindow != null)
                {
                    frmTipoImpressao.Owner = ownerWindow;
                }
                frmTipoImpressao.ShowDialog();
                if (frmTipoImpressao.DialogResult.Value)
                {
                    if (sender.GetType().Equals(typeof(FrmPedeString)))
                    {
                        ((FrmPedeString)sender).txtMensagem.Text = "Tipo Impressão: " + frmTipoImpressao.TipoRetorno.ToString();
                    }
                    FrmMenuComanda.TipoImpressaoLista = frmTipoImpressao.TipoRetorno;
                    FrmMenuComanda._tipoImpressao.TipoImpressaoLista = FrmMenuComanda.TipoImpressaoLista.ToString();
                    FrmMenuComanda._tipoImpressao.Salvar();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Asks for a number with a delegate that runs the toggle for it; without a legacy
        /// connection only a message is shown. The display is cleared afterwards.
        /// </summary>
        private void BloquearDesbloquearComanda()
        {
            if (PDV.BL.bsPdv.dbLegacy.IsConnected())
            {
                // The lambda captures this so the instance overload can run inside the static
                // validator.
                Func<int, bool> funcaoExecutar = (int numComanda) => this.BloquearDesbloquearComanda(numComanda);
                Func<string, bool> funcao = FrmMenuComanda.CriaFuncaoBloqComanda(funcaoExecutar);
                ParamPedeValor paramPedeValor = new ParamPedeValor();
                paramPedeValor.nType = NumberType.Integer;
                paramPedeValor.permiteEsc = true;
                paramPedeValor.valor = -5m;
                paramPedeValor.qtdCasaDecimal = 0;
                paramPedeValor.textoSolicitacao = "Digite o nº:";
                paramPedeValor.titulo = "Bloquear e Desbloquear " + FrmMenuComanda.nome;
                paramPedeValor.funcao = funcao;
                paramPedeValor.Transparente = true;
                GBL.PedeValor(paramPedeValor, "", 0);
                this.ucDisplayOperador.txtDisplayInput.Text = "";
                return;
            }
            PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
            {
                "Não foi possível estabelecer comunicação com o servidor."
            });
        }

        /// <summary>
        /// Toggles HABILITADO between 'S' and 'N'. Refused for mesas with linked comandas, unknown
        /// comandas, comandas with partial payments, and comandas already in the sale. The change
        /// needs confirmation and the permite_bloquear_mesa permission. Returns true only when the
        /// update touched a row.
        /// </summary>
        private bool BloquearDesbloquearComanda(int numComanda)
        {
            bool result = false;
            if (FrmMenuComanda.MesaPossuiComandasVinculadas(numComanda))
            {
                return result;
            }
            string habilitada = FrmMenuComanda.ComandaHabilitada(numComanda);
            string novoHabilitado = "";
            string situacao = "";
            string acao = "";
            // An empty HABILITADO means the comanda does not exist.
            if (habilitada.IsNullOrEmpty<char>())
            {
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    FrmMenuComanda.nome + " inexistente."
                });
            }
            else if (FrmMenuComanda.ComandaEmPagamentoParcial(numComanda))
            {
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    FrmMenuComanda.nome + " em pagamento parcial."
                });
            }
            else
            {
                if (habilitada == "S")
                {
                    novoHabilitado = "N";
                    situacao = "desbloqueada.";
                    acao = "bloquear?";
                }
                else if (habilitada == "N")
                {
                    novoHabilitado = "S";
                    situacao = "bloqueada.";
                    acao = "desbloquear?";
                }
                if (FrmMenuComanda.ValidaComandaFech(numComanda))
                {
                    // Confirmation comes first, then operator permission checked for this comanda.
                    if (PDV.BL.bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, FrmMenuComanda.nome + " " + situacao + Environment.NewLine + "Deseja " + acao, true) && GBL.ExibeTelaPermissaoOperador(numComanda, "Bloquear/Desbloquear " + FrmMenuComanda.nome, TipoAcessoOperador.permite_bloquear_mesa, true, "", true))
                    {
                        try
                        {
                            int linhasAlteradas = PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery("UPDATE CMTCOMANDAS SET HABILITADO = " + novoHabilitado.ToQuoted() + " WHERE CODCOMANDA = " + numComanda.ToString().ToQuoted());
                            if (linhasAlteradas > 0)
                            {
                                result = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            PDV.BL.bsPdv.GravarErroExibirTela(ex);
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Adapts an int action to the string validator PedeValor expects: the text is converted
        /// with ToInt32 and the action's result passed back.
        /// </summary>
        public static Func<string, bool> CriaFuncaoBloqComanda(Func<int, bool> funcaoExecutar)
        {
            Func<string, bool> result = delegate(string idItemString)
            {
                bool executado = false;
                int numComanda = idItemString.ToInt32();
                if (funcaoExecutar(numComanda))
                {
                    executado = true;
                }
                return executado;
            };
            return result;
        }

        /// <summary>
        /// Prints a cancellation slip listing the cancelled products. The width is the dual
        /// printer's normal font size, or 48 otherwise. Each product line pads the description to
        /// width minus 9 and right-aligns the quantity in 8, so at 48 columns a line is 39 plus 8
        /// characters. Nothing is printed when neither a dual printer nor an ECF is in use.
        /// </summary>
        public void ImpressaoCancelamentoLocal(int nrComanda, List<Draberix.Solus.Prod> lstCnc)
        {
            List<string> list = new List<string>();
            int largura = PDV.BL.bsPdv.Pdv.UsaDual ? PDV.BL.bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal : 48;
            string separador = string.Empty.Fill('-', largura);
            if (PDV.BL.bsPdv.Pdv.UsaDual)
            {
                // For this printer model the title is padded to 9 fewer columns.
                if (PDV.BL.bsPdv.Pdv.ItDual == "BMMP2500")
                {
                    list.Add(("Cancelamento de " + FrmMenuComanda.nome).FillRL(' ', largura - 9));
                }
                else
                {
                    list.Add(("Cancelamento de " + FrmMenuComanda.nome).FillRL(' ', largura));
                }
            }
            else
            {
                list.Add(("Cancelamento de " + FrmMenuComanda.nome).FillRL(' ', largura));
            }
            list.Add("Emissao: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            list.Add(separador);
            list.Add("PDV " + PDV.BL.bsPdv.Pdv.CodPdv + " Operador : " + PDV.BL.bsPdv.OperadorCaixa.IdOperador + " - " + PDV.BL.bsPdv.OperadorCaixa.Nome);
            list.Add(FrmMenuComanda.nome + " : " + nrComanda);
            list.Add(separador);
            list.Add("Itens");
            foreach (Draberix.Solus.Prod prod in lstCnc)
            {
                list.Add(prod.DescricaoPDV.FillToRight(' ', largura - 9) + prod.Qtde.ToString().FillToLeft(' ', 8));
            }
            if (PDV.BL.bsPdv.Pdv.UsaDual)
            {
                Draberix.Automacao.Dual.RetornoDual retornoDual = new Draberix.Automacao.Dual.RetornoDual();
                bool tentarNovamente;
                do
                {
                    tentarNovamente = false;
                    List<string> cabecalho = new List<string>();
                    // The first line goes in as header and the rest with the dual line advance,
                    // into the shared ListImpDual buffer before printing. On failure the errors
                    // are shown and the operator may retry.
                    cabecalho.Add(list[0]);
                    PDV.BL.bsPdv.ListImpDual = PDV.BL.FNC.MontaImpressao(PDV.BL.bsPdv.ListImpDual, cabecalho, false, true, false, false);
                    List<string> anotherLine = new List<string>(list);
                    anotherLine.RemoveRange(0, 1);
                    PDV.BL.bsPdv.ListImpDual = PDV.BL.FNC.MontaImpressao(PDV.BL.bsPdv.ListImpDual, PDV.BL.FNC.AvancoLinhasDual(anotherLine), false, false, false, true);
                    retornoDual = PDV.BL.FNC.Imprimir(PDV.BL.bsPdv.ListImpDual, true);
                    if (retornoDual.Retorno.Codigo != 1)
                    {
                        if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            PDV.BL.bsPdv.TECBLO.MsgDual();
                        }
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_ECF, retornoDual.Erros);
                        if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            PDV.BL.bsPdv.TECBLO.MsgConfirmacao();
                        }
                        if (PDV.BL.bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro de impressão" + Environment.NewLine + "Tentar novamente?", true))
                        {
                            tentarNovamente = true;
                        }
                    }
                }
                while (tentarNovamente);
                return;
            }
            // ECF: training mode is left for the print and re-entered after it.
            if (PDV.BL.bsPdv.Pdv.UsaEcf)
            {
                bool modoTreinamentoAtivo = PDV.BL.Status.ModoTreinamentoAtivo;
                if (PDV.BL.Status.ModoTreinamentoAtivo)
                {
                    PDV.BL.bsPdv.ModoTreinamentoSair();
                }
                Draberix.Automacao.ECF.RetornoIF retornoIF = new Draberix.Automacao.ECF.RetornoIF();
                bool tentarNovamenteEcf;
                do
                {
                    tentarNovamenteEcf = false;
                    retornoIF = PDV.BL.bsPdv.ImprimeRG(list.ToArray(), true, false);
                    if (retornoIF.Retorno.Codigo != 1)
                    {
                        if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            PDV.BL.bsPdv.TECBLO.MsgECF();
                        }
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_ECF, retornoIF.Erros);
                        if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            PDV.BL.bsPdv.TECBLO.MsgConfirmacao();
                        }
                        if (PDV.BL.bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro de impressão" + Environment.NewLine + "Tentar novamente?", true))
                        {
                            // Before a retry, any open fiscal document is cancelled.
                            PDV.BL.FNC.CancelaDocAberto(false, false, false);
                            tentarNovamenteEcf = true;
                        }
                    }
                }
                while (tentarNovamenteEcf);
                if (modoTreinamentoAtivo)
                {
                    PDV.BL.bsPdv.ModoTreinamentoEntrar();
                }
            }
        }

        /// <summary>
        /// Cancels an open comanda. Checks run first: linked comandas, existence, enabled, status
        /// not 0 or 2, no partial payment, not in the sale; then the permite_cancelar_mesa
        /// permission. Open products are collected, sent to a remote cancellation file, the comanda
        /// is ended with status 0 and a slip printed. Returns true once permission was granted,
        /// even without products.
        /// </summary>
        public bool CancelarComanda(int nrComanda)
        {
            bool result = false;
            try
            {
                if (FrmMenuComanda.MesaPossuiComandasVinculadas(nrComanda))
                {
                    return result;
                }
                string habilitada = FrmMenuComanda.ComandaHabilitada(nrComanda);
                if (nrComanda != 0)
                {
                    if (habilitada.IsNullOrEmpty<char>())
                    {
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                        {
                            FrmMenuComanda.nome + " inexistente."
                        });
                    }
                    else if (habilitada == "N")
                    {
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                        {
                            FrmMenuComanda.nome + " está bloqueada."
                        });
                    }
                    else if (FrmMenuComanda.GetStatusComanda(nrComanda) == 0 || FrmMenuComanda.GetStatusComanda(nrComanda) == 2)
                    {
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                        {
                            FrmMenuComanda.nome + " não está aberta."
                        });
                    }
                    else if (FrmMenuComanda.ComandaEmPagamentoParcial(nrComanda))
                    {
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                        {
                            FrmMenuComanda.nome + " em pagamento parcial."
                        });
                    }
                    else if (FrmMenuComanda.ValidaComandaFech(nrComanda))
                    {
                        if (GBL.ExibeTelaPermissaoOperador(nrComanda, "Cancelar " + FrmMenuComanda.nome, TipoAcessoOperador.permite_cancelar_mesa, true, "", true))
                        {
                            DataSet dataSet = new DataSet();
                            Draberix.Solus.FindProd findProd = new Draberix.Solus.FindProd(PDV.BL.bsPdv.dbLegacyComanda, PDV.BL.bsPdv.dbu);
                            List<Draberix.Solus.Prod> list = new List<Draberix.Solus.Prod>();
                            // i = 1 reads CMTCOMANDAVDA and i = 2 reads CMTCOMANDAVDAAUX, both
                            // excluding status 0 and 2.
                            for (int i = 1; i < 3; i++)
                            {
                                string query;
                                if (i == 1)
                                {
                                    query = "SELECT ID,CODBARRA, QTDE, CODVENDEDOR FROM CMTCOMANDAVDA WHERE STATUS NOT IN ('0', '2') AND CODCOMANDA = " + nrComanda.ToString();
                                }
                                else
                                {
                                    query = "SELECT ID, CODBARRA, QTDE, CODVENDEDOR FROM CMTCOMANDAVDAAUX WHERE STATUS NOT IN ('0', '2') AND CODCOMANDA = " + nrComanda.ToString();
                                }
                                dataSet = PDV.BL.bsPdv.dbLegacy.GetDataSet(query);
                                if (dataSet.Tables.Count != 0)
                                {
                                    for (int j = 0; j < dataSet.Tables[0].Rows.Count; j++)
                                    {
                                        Draberix.Solus.Prod prod = new Draberix.Solus.Prod();
                                        findProd.QtdeBusca = Draberix.Class.ConvertValue.ToDecimal("QTDE", j, dataSet);
                                        // Products whose barcode the lookup cannot find are left
                                        // out of the list, and so out of the file and the slip.
                                        if (findProd.BuscaProduto(ref prod, Draberix.Class.ConvertValue.ToString("CODBARRA", j, dataSet)))
                                        {
                                            prod.CodVendedor = Draberix.Class.ConvertValue.ToInt("CODVENDEDOR", j, dataSet);
                                            prod.TAG = Draberix.Class.ConvertValue.ToInt("ID", j, dataSet);
                                            prod.idRef = Draberix.Class.ConvertValue.ToInt("ID", j, dataSet);
                                            prod.CodComanda = nrComanda;
                                            list.Add(prod);
                                        }
                                    }
                                }
                            }
                            // The file is written only when there are products and the print
                            // directory exists. A failure shows a message, but cancellation
                            // continues.
                            if (list.Count != 0 && System.IO.Directory.Exists(PDV.BL.bsPdv.Parametros.DirArqImpressao))
                            {
                                try
                                {
                                    PDV.Classes.ImpressaoRemota.Cancelamento(nrComanda, 0, "PDV", list, false);
                                }
                                catch
                                {
                                    GBL.ExibirTelaMsg("Erro", new List<string>
                                    {
                                        "Erro ao gerar o arquivo de cancelamento."
                                    });
                                }
                            }
                            result = true;
                            // EncerrarComanda with status 0 is what removes or stamps the items;
                            // the local slip is printed after it.
                            FrmMenuComanda.EncerrarComanda(nrComanda, "0", false, 0);
                            this.ImpressaoCancelamentoLocal(nrComanda, list);
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                    {
                        FrmMenuComanda.nome + " inexistente."
                    });
                }
            }
            catch (Exception ex)
            {
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    "Erro ao cancelar a " + FrmMenuComanda.nome + "."
                });
                PDV.BL.bsPdv.GravarErroExibirTela(ex);
            }
            return result;
        }

        /// <summary>
        /// Sets the flags, then asks for the number with a delegate that runs CancelarComanda;
        /// without a legacy connection only a message is shown.
        /// </summary>
        private void CancelaComanda()
        {
            FrmMenuComanda.BloqComandaFechada = true;
            FrmMenuComanda.BloqComandaSemItens = false;
            if (PDV.BL.bsPdv.dbLegacy.IsConnected())
            {
                Func<int, bool> funcExecutarCancelamento = (int numComanda) => this.CancelarComanda(numComanda);
                Func<string, bool> funcao = FrmMenuComanda.CriaFuncaoCancelComanda(funcExecutarCancelamento);
                ParamPedeValor paramPedeValor = new ParamPedeValor();
                paramPedeValor.nType = NumberType.Integer;
                paramPedeValor.valor = -5m;
                paramPedeValor.permiteEsc = true;
                paramPedeValor.qtdCasaDecimal = 0;
                paramPedeValor.textoSolicitacao = "Digite o nº:";
                paramPedeValor.titulo = "Cancelar " + FrmMenuComanda.nome;
                paramPedeValor.funcao = funcao;
                paramPedeValor.Transparente = true;
                GBL.PedeValor(paramPedeValor, "", 0);
                return;
            }
            PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
            {
                "Não foi possível estabelecer comunicação com o servidor."
            });
        }

        /// <summary>
        /// Same adapter as CriaFuncaoBloqComanda, wrapping the cancellation action.
        /// </summary>
        public static Func<string, bool> CriaFuncaoCancelComanda(Func<int, bool> funcExecutarCancelamento)
        {
            Func<string, bool> result = delegate(string Comanda)
            {
                bool cancelada = false;
                int numComanda = Comanda.ToInt32();
                if (funcExecutarCancelamento(numComanda))
                {
                    cancelada = true;
                }
                return cancelada;
            };
            return result;
        }

        /// <summary>
        /// Time since the comanda's open items started. DATA and HORA are joined by the database
        /// helper, the result is subtracted from now, and the absolute value is rendered as
        /// HH:mm:ss.
        /// </summary>
        private static string CalculaTempoPermanenciaMesa(int NrComanda)
        {
            string sqlDateTime = PDV.BL.bsPdv.dbLegacyComanda.getDateTimeConcatenado("DATA", "HORA");
            DateTime inicio = PDV.BL.bsPdv.dbLegacyComanda.SQL("SELECT " + sqlDateTime + "  AS DATAHORA FROM CMTCOMANDAVDA  WHERE STATUS IN (1,3) AND CODCOMANDA = " + NrComanda.ToString()).ToDateTime();
            DateTime value = DateTime.Now;
            TimeSpan timeSpan = value.Subtract(inicio);
            value = Draberix.Class.ConvertValue.ToDateTime(timeSpan.Duration().ToString());
            return value.ToString("HH:mm:ss");
        }

        /// <summary>
        /// Ends a comanda with the given status text: '0' from cancel, '2' from FecharComanda.
        /// SetStatusComanda runs first. With AlteraStatusMesa the items stay and are stamped with
        /// PDV, closing date and time, sale id and stay time; without it they are deleted unless
        /// this is a transfer. Discounts and PAGA_COUVERT are reset at the end. Errors are shown,
        /// not thrown.
        /// </summary>
        public static void EncerrarComanda(int nrComanda, string status, bool transferencia, int numPessoas)
        {
            try
            {
                // The status text is converted to the number SetStatusComanda expects.
                FrmMenuComanda.SetStatusComanda(nrComanda, Draberix.Class.ConvertValue.ToInt(status));
                // Active partial payments are marked 2 only when the current sale has a partial
                // payment.
                if (PDV.BL.bsPdv.VendaPdv.ExistePagamentoParcial)
                {
                    string queryParcial = " UPDATE CMTCOMANDAVDA_FORMAPGTO_PARCIAL SET STATUS = '2' WHERE (STATUS = '1') AND CODCOMANDA = '" + nrComanda.ToString() + "'";
                    PDV.BL.bsPdv.dbLegacyComanda.ToModify(queryParcial);
                }
                if (PDV.BL.bsPdv.Pdv.AlteraStatusMesa)
                {
                    DateTime dateTime = PDV.BL.FNC.RetornaDataHoraSistema();
                    int itensAbertos = PDV.BL.bsPdv.dbLegacyComanda.SQL("SELECT COUNT(*) FROM CMTCOMANDAVDA WHERE STATUS = 1 AND CODCOMANDA = " + nrComanda.ToString()).ToInt();
                    // In a transfer the comanda stays at '1' while status 1 items remain: two open
                    // items keep it at '1', while none lets it take the given status.
                    string novoStatus = transferencia ? ((itensAbertos == 0) ? status : "1") : status;
                    string bloqueia = "";
                    string pessoas = "";
                    if (numPessoas > 0)
                    {
                        pessoas = " NRPESSOAS = " + numPessoas.ToString() + ", ";
                    }
                    if (PDV.BL.bsPdv.Pdv.BloqueiaMesaFechar)
                    {
                        bloqueia = ", HABILITADO = 'N' ";
                    }
                    // Applies only while the status is 0 or 2, which SetStatusComanda has just
                    // written for those values. BloqueiaMesaFechar also disables the comanda here.
                    string queryComanda = " UPDATE CMTCOMANDAS SET STATUS = '" + novoStatus + "' " + bloqueia + " WHERE (STATUS = '2' OR STATUS = '0') AND CODCOMANDA = '" + nrComanda.ToString() + "'";
                    PDV.BL.bsPdv.dbLegacyComanda.ToModify(queryComanda);
                    // Items are stamped unless this is a transfer that left items open.
                    if (!transferencia || (transferencia && itensAbertos == 0))
                    {
                        string permanencia = FrmMenuComanda.CalculaTempoPermanenciaMesa(nrComanda);
                        // First update: open items take the final status and closing data, plus
                        // NRPESSOAS when numPessoas > 0. The second gives the same closing data to
                        // status 0 items not yet tied to a PDV. The third sets status and sale id
                        // on status 1 aux items.
                        string queryItens = " UPDATE CMTCOMANDAVDA SET " + pessoas + " STATUS = '" + status + "', CODPDV = " + PDV.BL.bsPdv.Pdv.CodPdv + " , DTFECHAMENTO = " + PDV.BL.bsPdv.dbu.QuotedStr(PDV.BL.bsPdv.dbLegacyComanda.getDbDateValue(Draberix.Database.enmTypeDateField.Date, dateTime)) + " , HRFECHAMENTO = " + PDV.BL.bsPdv.dbu.QuotedStr(PDV.BL.bsPdv.dbLegacyComanda.getDbDateValue(Draberix.Database.enmTypeDateField.Time, dateTime)) + " , IDPDV = " + PDV.BL.bsPdv.VendaPdv.IdPdvVendaCf.ToString() + " , HRPERMANENCIA = '" + permanencia + " '  WHERE (STATUS = 1 OR  STATUS = 3)  AND CODCOMANDA = " + nrComanda.ToString();
                        PDV.BL.bsPdv.dbLegacyComanda.ToModify(queryItens);
                        queryItens = " UPDATE CMTCOMANDAVDA SET CODPDV = " + PDV.BL.bsPdv.Pdv.CodPdv + " , DTFECHAMENTO = " + PDV.BL.bsPdv.dbu.QuotedStr(PDV.BL.bsPdv.dbLegacyComanda.getDbDateValue(Draberix.Database.enmTypeDateField.Date, dateTime)) + " , HRFECHAMENTO = " + PDV.BL.bsPdv.dbu.QuotedStr(PDV.BL.bsPdv.dbLegacyComanda.getDbDateValue(Draberix.Database.enmTypeDateField.Time, dateTime)) + " , IDPDV = " + PDV.BL.bsPdv.VendaPdv.IdPdvVendaCf.ToString() + " , HRPERMANENCIA = '" + permanencia + " '  WHERE STATUS = 0 AND  (IDPDV IS NULL OR IDPDV = 0)  AND (CODPDV IS NULL OR CODPDV = 0) AND CODCOMANDA = " + nrComanda.ToString();
                        PDV.BL.bsPdv.dbLegacyComanda.ToModify(queryItens);
                        queryItens = string.Concat(new string[]
                        {
                            "UPDATE CMTCOMANDAVDAAUX SET STATUS = '",
                            status,
                            "' , IDPDV = ",
                            PDV.BL.bsPdv.VendaPdv.IdPdvVendaCf.ToString(),
                            " WHERE STATUS = '1' AND CODCOMANDA = ",
                            nrComanda.ToString()
                        });
                        PDV.BL.bsPdv.dbLegacyComanda.ToModify(queryItens);
                    }
                }
                else if (!transferencia)
                {
                    // Without AlteraStatusMesa the main items are deleted. Aux items are updated
                    // when AlteraStatusMesaAuxiliar is set and deleted otherwise.
                    string queryExclusao = "DELETE FROM CMTCOMANDAVDA WHERE CODCOMANDA = " + nrComanda.ToString();
                    PDV.BL.bsPdv.dbLegacyComanda.ToModify(queryExclusao);
                    if (PDV.BL.bsPdv.Pdv.AlteraStatusMesaAuxiliar)
                    {
                        queryExclusao = string.Concat(new string[]
                        {
                            "UPDATE CMTCOMANDAVDAAUX SET STATUS = '",
                            status,
                            "' WHERE STATUS = '1' AND CODCOMANDA = ",
                            nrComanda.ToString()
                        });
                        PDV.BL.bsPdv.dbLegacyComanda.ToModify(queryExclusao);
                    }
                    else
                    {
                        queryExclusao = "DELETE FROM CMTCOMANDAVDAAUX WHERE CODCOMANDA = " + nrComanda.ToString();
                        PDV.BL.bsPdv.dbLegacyComanda.ToModify(queryExclusao);
                    }
                }
                string queryDesconto = " UPDATE CMTCOMANDAS SET VLRDESCONTO = 0, PERCDESCONTO = 0, PAGA_COUVERT = 1 WHERE CODCOMANDA = '" + nrComanda.ToString() + "'";
                PDV.BL.bsPdv.dbLegacyComanda.ToModify(queryDesconto);
            }
            catch (Exception ex)
            {
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    "Erro ao excluir " + FrmMenuComanda.nome + "."
                });
                PDV.BL.bsPdv.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Sums status 1 aux items of one comanda; a comanda without aux items yields a table with
        /// no rows. On error a message is shown and the ref DataSet keeps what the caller passed.
        /// </summary>
        public static void ConsultaComandaAux(int CodComanda, ref DataSet dsConsultaAux)
        {
            string query = "SELECT  CODCOMANDA , SUM(CASE STATUS WHEN 1 THEN VLRTOTAL ELSE 0 END)TOTALAUXILIAR FROM  CMTCOMANDAVDAAUX  WHERE STATUS = 1 AND CODCOMANDA = " + CodComanda.ToString() + " GROUP BY CODCOMANDA ";
            try
            {
                dsConsultaAux = PDV.BL.bsPdv.dbLegacy.GetDataSet(query);
            }
            catch (Exception ex)
            {
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    "Erro ao consultar " + FrmMenuComanda.nome + "."
                });
                PDV.BL.bsPdv.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Loads and shows open and in-cobrança comandas. Two queries share one template, then a
        /// totals query runs. The grid is filled from PreencheListaConsultaComanda, which reruns
        /// its per-row queries on every call. Without a server connection no window is shown.
        /// </summary>
        private static void ConsultaComanda()
        {
            decimal totalComanda = 0m;
            decimal totalItens = 0m;
            // The barcodes are escaped because they are placed inside quoted SQL literals.
            string codBarraConsumacao = FrmMenuComanda.EscaparTextoSql(PDV.BL.bsPdv.Parametros.CodBarraComplConsumacao);
            string codBarraCouvert = FrmMenuComanda.EscaparTextoSql(PDV.BL.bsPdv.Parametros.CodBarraComplCouvert);
            FrmMenuComanda.dsConsultaComanda = new DataSet();
            FrmMenuComanda.dsComandaCobranca = new DataSet();
            DataTable dataTable = new DataTable();
            // The progress screen stays up until FechaTelaProcesso below.
            PDV.BL.bsPdv.ExibirTelaProcesso("Aguarde", new List<string>
            {
                "Carregando informações das comandas"
            });
            if (PDV.BL.Status.ConectadoServidor)
            {
                // The template goes through string.Format, so {0} becomes the status and any
                // literal brace added to this SQL must be doubled. TOTCOUCONS sums that status's
                // items, leaving out the couvert and consumação barcodes. ValorBaixa sums active
                // partial payments.
                string queryComandas = " SELECT  MAX(" + PDV.BL.bsPdv.dbLegacyComanda.getDateTimeConcatenado("I.DATA", "I.HORA") + ") DATA, C.STATUS STATUS, C.CODCOMANDA COMANDA, SUM(CASE WHEN I.STATUS IN('1' , '3') THEN I.VLRTOTAL ELSE 0 END) TOTAL,  SUM(CASE I.STATUS WHEN {0} THEN (CASE WHEN I.CODBARRA IN ('" + codBarraCouvert + "', '" + codBarraConsumacao + "') THEN 0 ELSE I.VLRTOTAL END) ELSE 0 END) TOTCOUCONS,  C.VLRDESCONTO DESCONTO, C.VLRCONSUMACAO CONSUMACAO, C.VLRCOUVERT COUVERT, C.PAGA_COUVERT, C.HABILITADO , (    select  isnull(sum(vlrformapgto), 0) as ValorBaixa     from    cmtcomandavda_formapgto_parcial                where   status = 1                            and     codcomanda = c.CODCOMANDA                  ) as ValorBaixa FROM CMTCOMANDAS C FULL OUTER  JOIN  CMTCOMANDAVDA I  ON C.CODCOMANDA = I.CODCOMANDA WHERE C.STATUS = {0}  GROUP BY C.CODCOMANDA, C.STATUS, C.VLRDESCONTO, C.VLRCONSUMACAO, C.VLRCOUVERT,C.PAGA_COUVERT, C.HABILITADO ORDER BY C.CODCOMANDA";
                // Grand totals across every comanda with status 1 or 3.
                string queryTotais = "SELECT SUM(V.VLRTOTAL) AS VLRTOTALCOMANDA, SUM(C.VLRCONSUMACAO) AS TOTCONSUMACAO, SUM(C.VLRCOUVERT) AS TOTCOUVERT FROM CMTCOMANDAVDA V  RIGHT OUTER JOIN CMTCOMANDAS C ON C.CODCOMANDA = V.CODCOMANDA AND V.STATUS IN (1,3)  WHERE C.STATUS IN (1,3) ";
                try
                {
                    // Status 1 rows go to dsConsultaComanda, status 3 rows to dsComandaCobranca.
                    string query = string.Format(queryComandas, 1);
                    FrmMenuComanda.dsConsultaComanda = PDV.BL.bsPdv.dbLegacy.GetDataSet(query);
                    query = string.Format(queryComandas, 3);
                    FrmMenuComanda.dsComandaCobranca = PDV.BL.bsPdv.dbLegacy.GetDataSet(query);
                    dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(queryTotais);
                    totalItens = dataTable.GetRowCell<decimal>(0, "VLRTOTALCOMANDA");
                    // Example: items 100, couvert 20 and consumação 30 give totalItens 100 and
                    // totalComanda 150.
                    totalComanda = totalItens + dataTable.GetRowCell<decimal>(0, "TOTCOUVERT") + dataTable.GetRowCell<decimal>(0, "TOTCONSUMACAO");
                }
                catch (Exception ex)
                {
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                    {
                        "Erro ao consultar " + FrmMenuComanda.nome + "."
                    });
                    PDV.BL.bsPdv.GravarErroExibirTela(ex);
                }
                FrmConsultaComanda frmConsultaComanda = new FrmConsultaComanda();
                frmConsultaComanda.txtTitulo.Text += FrmMenuComanda.nome;
                FrmMenuComanda.PreencheListaConsultaComanda();
                // The aux consultation relabels column 3 and hides columns 4 to 7.
                if (FrmMenuComanda.Auxiliar)
                {
                    frmConsultaComanda.txtTitulo.Text += " Auxiliares";
                    frmConsultaComanda.dtGrdConsultaComanda.Columns[3].Header = "Total R$";
                    frmConsultaComanda.dtGrdConsultaComanda.Columns[4].Visibility = Visibility.Collapsed;
                    frmConsultaComanda.dtGrdConsultaComanda.Columns[5].Visibility = Visibility.Collapsed;
                    frmConsultaComanda.dtGrdConsultaComanda.Columns[6].Visibility = Visibility.Collapsed;
                    frmConsultaComanda.dtGrdConsultaComanda.Columns[7].Visibility = Visibility.Collapsed;
                }
                PDV.BL.bsPdv.FechaTelaProcesso();
                Window ownerWindow = GBL.GetOwnerWindow();
                if (ownerWindow != null)
                {
                    frmConsultaComanda.Owner = ownerWindow;
                }
                if (FrmMenuComanda.PreencheListaConsultaComanda().Count > 0)
                {
                    // Totals are shown only when ExibeTotalConsultaComanda is on.
                    if (PDV.BL.bsPdv.Parametros.ExibeTotalConsultaComanda.ToBool())
                    {
                        frmConsultaComanda.lblTotalComanda.Visibility = Visibility.Visible;
                        frmConsultaComanda.txtTotalComanda.Visibility = Visibility.Visible;
                        frmConsultaComanda.lblTotalItensComanda.Visibility = Visibility.Visible;
                        frmConsultaComanda.txtTotalItensComanda.Visibility = Visibility.Visible;
                        frmConsultaComanda.txtTotalComanda.Text = totalComanda.ToDecimalFormat(2);
                        frmConsultaComanda.txtTotalItensComanda.Text = totalItens.ToDecimalFormat(2);
                    }
                    frmConsultaComanda.dtGrdConsultaComanda.ItemsSource = null;
                    frmConsultaComanda.dtGrdConsultaComanda.ItemsSource = FrmMenuComanda.PreencheListaConsultaComanda();
                    frmConsultaComanda.ShowDialog();
                    return;
                }
                // No rows: the message names open comandas, or open aux comandas in aux mode.
                if (!FrmMenuComanda.Auxiliar)
                {
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                    {
                        "Não existem " + FrmMenuComanda.nomePlural + " abertas."
                    });
                    return;
                }
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    "Não existem " + FrmMenuComanda.nomePlural + " auxiliares abertas."
                });
            }
        }

        /// <summary>
        /// Turns the two consultation sets into grid rows, open comandas first. Status reads
        /// Bloqueada when HABILITADO is 'N', otherwise Cobrança or Ocupada. Outside aux mode the
        /// total uses the business object's couvert and consumação calculation.
        /// </summary>
        private static List<PDV.BL.ListaComanda> PreencheListaConsultaComanda()
        {
            string status = "";
            List<PDV.BL.ListaComanda> list = new List<PDV.BL.ListaComanda>();
            for (int i = 0; i < FrmMenuComanda.dsConsultaComanda.Tables[0].Rows.Count; i++)
            {
                PDV.BL.ListaComanda listaComanda = new PDV.BL.ListaComanda();
                // Each row costs one extra query for HABILITADO and one for its aux total.
                string habilitada = FrmMenuComanda.ComandaHabilitada(FrmMenuComanda.dsConsultaComanda.GetRowCell<int>(i, "COMANDA"));
                decimal totCouCons = FrmMenuComanda.dsConsultaComanda.GetRowCell<decimal>(i, "TOTCOUCONS");
                listaComanda.ValorBaixa = FrmMenuComanda.dsConsultaComanda.GetRowCell<decimal>(i, "ValorBaixa").ToDecimal(2);
                listaComanda.DataHora = FrmMenuComanda.dsConsultaComanda.GetRowCell<DateTime>(i, "DATA");
                listaComanda.Comanda = FrmMenuComanda.dsConsultaComanda.GetRowCell<int>(i, "COMANDA");
                listaComanda.SubTotal = FrmMenuComanda.dsConsultaComanda.GetRowCell<decimal>(i, "TOTAL").ToDecimal(2);
                listaComanda.Desconto = FrmMenuComanda.dsConsultaComanda.GetRowCell<decimal>(i, "DESCONTO").ToDecimal(2);
                // A comanda that does not pay couvert shows couvert 0, and the couvert is kept out
                // of its total.
                bool pagaCouvert = FrmMenuComanda.dsConsultaComanda.GetRowCell<bool>(i, "PAGA_COUVERT");
                decimal vlrCouvert = pagaCouvert ? FrmMenuComanda.dsConsultaComanda.GetRowCell<decimal>(i, "COUVERT").ToDecimal(2) : 0m;
                decimal vlrConsumacao = FrmMenuComanda.dsConsultaComanda.GetRowCell<decimal>(i, "CONSUMACAO").ToDecimal(2);
                FrmMenuComanda.dsConsultaComandaAux = new DataSet();
                FrmMenuComanda.ConsultaComandaAux(listaComanda.Comanda, ref FrmMenuComanda.dsConsultaComandaAux);
                listaComanda.TotalAuxiliar = ((FrmMenuComanda.dsConsultaComandaAux.Tables[0].Rows.Count > 0) ? FrmMenuComanda.dsConsultaComandaAux.GetRowCell<decimal>(0, "TOTALAUXILIAR").ToDecimal(2) : 0m);
                if (habilitada == "N")
                {
                    status = "Bloqueada";
                }
                else
                {
                    status = FrmMenuComanda.dsConsultaComanda.GetRowCell<string>(i, "STATUS");
                    // An open comanda already imported into the current sale also shows as
                    // Cobrança; Find returns 0 when it is absent.
                    status = ((status == "3") ? "Cobrança" : ((PDV.BL.bsPdv.VendaPdv.CodComanda.Find((int x) => x.Equals(FrmMenuComanda.dsConsultaComanda.GetRowCell<string>(i, "COMANDA").ToInt32())) > 0) ? "Cobrança" : "Ocupada"));
                }
                listaComanda.Status = status;
                ComandaBO comandaBO = new ComandaBO(PDV.BL.bsPdv.dbLegacyComanda, PDV.BL.bsPdv.par);
                if (!FrmMenuComanda.Auxiliar)
                {
                    decimal total = 0m;
                    FrmMenuComanda.UsaConsumacao = ConvertType.ToBool(PDV.BL.bsPdv.Parametros.UsaConsumacao);
                    // Couvert inclusion is off when the comanda has couvert but no consumação:
                    // consumação 0 and couvert 15 give false.
                    FrmMenuComanda.UsaCouvert = (ConvertType.ToBool(PDV.BL.bsPdv.Parametros.IncluiCouvertConsumacao) && !(vlrConsumacao <= 0m && vlrCouvert > 0m));
                    total = ConvertType.ToDecimal(listaComanda.SubTotal);
                    mdValoresCalculo valoresCalculo = new mdValoresCalculo(FrmMenuComanda.UsaConsumacao, FrmMenuComanda.UsaCouvert, listaComanda.Comanda, totCouCons);
                    comandaBO.calcularConsumacaoCouvert(valoresCalculo);
                    // Total = subtotal + calculated consumação + calculated couvert (only when
                    // paid) - discount - partial payments. Example: 80 + 20 + 10 - 5 - 30 = 75.
                    total += valoresCalculo.vlrConsumacaoCalculado + (pagaCouvert ? valoresCalculo.vlrCouvertCalculado : 0m) - listaComanda.Desconto - listaComanda.ValorBaixa;
                    listaComanda.Total = total.ToDecimal(2);
                    listaComanda.Consumacao = valoresCalculo.vlrConsumacaoCalculado.ToDecimalFormat(2);
                    listaComanda.Couvert = (pagaCouvert ? valoresCalculo.vlrCouvertCalculado.ToDecimalFormat(2) : "0");
                }
                list.Add(listaComanda);
            }
            for (int j = 0; j < FrmMenuComanda.dsComandaCobranca.Tables[0].Rows.Count; j++)
            {
                PDV.BL.ListaComanda listaCobranca = new PDV.BL.ListaComanda();
                string habilitadaCobranca = FrmMenuComanda.ComandaHabilitada(FrmMenuComanda.dsComandaCobranca.GetRowCell<int>(j, "COMANDA"));
                decimal totCouConsCobranca = FrmMenuComanda.dsComandaCobranca.GetRowCell<decimal>(j, "TOTCOUCONS");
                bool pagaCouvertCobranca = FrmMenuComanda.dsComandaCobranca.GetRowCell<bool>(j, "PAGA_COUVERT");
                listaCobranca.DataHora = FrmMenuComanda.dsComandaCobranca.GetRowCell<DateTime>(j, "DATA");
                listaCobranca.Comanda = FrmMenuComanda.dsComandaCobranca.GetRowCell<int>(j, "COMANDA");
                listaCobranca.SubTotal = FrmMenuComanda.dsComandaCobranca.GetRowCell<decimal>(j, "TOTAL").ToDecimal(2);
                listaCobranca.Desconto = FrmMenuComanda.dsComandaCobranca.GetRowCell<decimal>(j, "DESCONTO").ToDecimal(2);
                listaCobranca.ValorBaixa = FrmMenuComanda.dsComandaCobranca.GetRowCell<decimal>(j, "ValorBaixa").ToDecimal(2);
                FrmMenuComanda.dsConsultaComandaAux = new DataSet();
                FrmMenuComanda.ConsultaComandaAux(listaCobranca.Comanda, ref FrmMenuComanda.dsConsultaComandaAux);
                listaCobranca.TotalAuxiliar = ((FrmMenuComanda.dsConsultaComandaAux.Tables[0].Rows.Count > 0) ? FrmMenuComanda.dsConsultaComandaAux.GetRowCell<decimal>(0, "TOTALAUXILIAR").ToDecimal(2) : 0m);
                if (habilitadaCobranca == "N")
                {
                    status = "Bloqueada";
                }
                else
                {
                    status = FrmMenuComanda.dsComandaCobranca.GetRowCell<string>(j, "STATUS");
                    // These rows come from the status 3 query, so unless blocked they read
                    // Cobrança.
                    status = ((status == "3") ? "Cobrança" : "Ocupada");
                }
                listaCobranca.Status = status;
                ComandaBO comandaBOCobranca = new ComandaBO(PDV.BL.bsPdv.dbLegacyComanda, PDV.BL.bsPdv.par);
                if (!FrmMenuComanda.Auxiliar)
                {
                    decimal totalCobranca = 0m;
                    FrmMenuComanda.UsaConsumacao = ConvertType.ToBool(PDV.BL.bsPdv.Parametros.UsaConsumacao);
                    // For comandas in cobrança the couvert flag is the parameter alone.
                    FrmMenuComanda.UsaCouvert = ConvertType.ToBool(PDV.BL.bsPdv.Parametros.IncluiCouvertConsumacao);
                    totalCobranca = ConvertType.ToDecimal(listaCobranca.SubTotal);
                    mdValoresCalculo valoresCobranca = new mdValoresCalculo(FrmMenuComanda.UsaConsumacao, FrmMenuComanda.UsaCouvert, listaCobranca.Comanda, totCouConsCobranca);
                    comandaBOCobranca.calcularConsumacaoCouvert(valoresCobranca);
                    // This total does not subtract the discount: the same figures give 80 + 20 +
                    // 10 - 30 = 80.
                    totalCobranca += valoresCobranca.vlrConsumacaoCalculado + (pagaCouvertCobranca ? valoresCobranca.vlrCouvertCalculado : 0m) - listaCobranca.ValorBaixa;
                    listaCobranca.Total = totalCobranca.ToDecimal(2);
                    listaCobranca.Consumacao = valoresCobranca.vlrConsumacaoCalculado.ToDecimalFormat(2);
                    listaCobranca.Couvert = (pagaCouvertCobranca ? valoresCobranca.vlrCouvertCalculado.ToDecimalFormat(2) : "0");
                }
                list.Add(listaCobranca);
            }
            return list;
        }

        /// <summary>
        /// Loads open main items (status 1 or 3) and hands them to EditarComanda with mesa 0.
        /// Without a server connection it shows the no-open-comandas message instead.
        /// </summary>
        public static bool EditarItensComanda(int nrComanda)
        {
            bool result = false;
            if (PDV.BL.Status.ConectadoServidor)
            {
                try
                {
                    // Ordered by ID so the editor lists items in entry order.
                    FrmMenuComanda.dtItensComanda = PDV.BL.bsPdv.dbLegacy.GetDataTable(" SELECT * FROM CMTCOMANDAVDA WHERE (STATUS = '1' OR STATUS = '3')  AND CODCOMANDA = " + nrComanda.ToString() + " ORDER BY ID, CODCOMANDA");
                    result = FrmMenuComanda.EditarComanda(FrmMenuComanda.dtItensComanda, nrComanda, 0);
                }
                catch (Exception ex)
                {
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                    {
                        "Erro ao editar itens da " + FrmMenuComanda.nome + "!"
                    });
                    PDV.BL.bsPdv.GravarErroExibirTela(ex);
                    result = false;
                }
            }
            else
            {
                if (!FrmMenuComanda.Auxiliar)
                {
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                    {
                        "Não existem " + FrmMenuComanda.nomePlural + " abertas."
                    });
                    result = false;
                }
                else
                {
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                    {
                        "Não existem " + FrmMenuComanda.nomePlural + " auxiliares abertas."
                    });
                    result = false;
                }
            }
            return result;
        }

        private static void MapaMesas()
        {
            FrmMapaMesa frmMapaMesa = new FrmMapaMesa();
            Window ownerWindow = GBL.GetOwnerWindow();
            if (ownerWindow != null)
            {
                frmMapaMesa.Owner = ownerWindow;
            }
            frmMapaMesa.ShowDialog();
        }

        /// <summary>
        /// Shows the multi-selection dialog only when an owner window exists, and returns true only
        /// for a confirmed dialog. Exceptions are logged as info and count as false.
        /// </summary>
        private bool FecharComandas()
        {
            try
            {
                Window ownerWindow = GBL.GetOwnerWindow();
                FrmFechComandas frmFechComandas = new FrmFechComandas();
                if (ownerWindow != null)
                {
                    frmFechComandas.Owner = ownerWindow;
                    if (frmFechComandas.ShowDialog() == true)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("A função FecharComandas retornou  exceção" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// True when the service-fee barcode parameter is set and resolves to a product in the
        /// local database.
        /// </summary>
        private bool VerificaProdTaxaServico()
        {
            try
            {
                if (PDV.BL.bsPdv.Parametros.CodBarraComplTxServico.IsNotNullOrEmpty())
                {
                    string query = "SELECT P.ID_PRODUTO FROM CAD_PRODUTO P INNER JOIN CAD_PRODUTO_CODBARRA B ON P.ID_PRODUTO = B.ID_PRODUTO WHERE  COD_BARRA = '" + FrmMenuComanda.EscaparTextoSql(PDV.BL.bsPdv.Parametros.CodBarraComplTxServico) + "'";
                    DataTable dataTable = PDV.BL.bsPdv.dbLocal.GetDataTable(query);
                    if (!dataTable.IsNull() && dataTable.Rows.Count > 0 && dataTable.GetRowCell<int>(0, "ID_PRODUTO") > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("Erro ao verificar produto taxa de serviço exceção = " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Imports one or several comandas into the current sale. Single mode asks for the number
        /// and runs once; multi mode loops over CodComandas. For each comanda: check it, add
        /// products of the day if missing, read items and charges, sell each item, then couvert and
        /// consumação. After the last comanda the per-vendor service fees are sold, the discount
        /// registered and the sale saved.
        /// </summary>
        private void FecharVenda(bool MultiplasComandas)
        {
            // Ensures a sale object exists before VendaPdv fields are written.
            PDV.BL.bsPdv.VendaPdv = (PDV.BL.bsPdv.VendaPdv.IsNull() ? new BsVenda() : PDV.BL.bsPdv.VendaPdv);
            DataTable dtItens = new DataTable();
            DataSet dsCliente = new DataSet();
            FrmMenuComanda.Auxiliar = false;
            FrmMenuComanda.BloqComandaFechada = true;
            FrmMenuComanda.BloqComandaSemItens = false;
            bool ignoraItem = false;
            decimal vlrItem = 0m;
            decimal qtdeItem = 0m;
            // In single mode continuar starts false, so the do-while runs once; multi mode
            // recomputes it at the end of each pass.
            bool continuar = MultiplasComandas;
            // indiceComanda points at the next comanda of CodComandas to read.
            int indiceComanda = 0;
            bool confirmaFechamento = true;
            bool erroFechComanda = false;
            bool comandaAberta = true;
            bool clienteVinculado = false;
            bool itemVendido = false;
            bool fechadaSemItens = true;
            // Copy of the selection, plus the typed code in single mode. Comandas removed from it
            // along the way are not given status 3 at the end.
            List<int> comandasFechar = FrmMenuComanda.CodComandas.ToList<int>();
            // Whether a service-fee product exists decides whether fees are collected at all.
            PDV.BL.bsPdv.VendaPdv.existeProdTxServico = this.VerificaProdTaxaServico();
            // Service fees grouped by vendor across every comanda of the run, sold once after the
            // last comanda.
            List<TaxaServico> taxasServico = new List<TaxaServico>();
            do
            {
                clienteVinculado = false;
                erroFechComanda = false;
                if (MultiplasComandas || FrmMenuComanda.PedirNumeroComanda("Fechar "))
                {
                    if (PDV.BL.bsPdv.dbLegacy.IsConnected())
                    {
                        // Single mode adds the typed number to the comandas to update.
                        if (!MultiplasComandas)
                        {
                            comandasFechar.Add(FrmMenuComanda.codigoComanda);
                        }
                        // The movement date is aligned for all comandas to close before any item
                        // is read.
                        FrmMenuComanda.SetDataMovimentoItensComanda(comandasFechar);
                        if (MultiplasComandas)
                        {
                            FrmMenuComanda.codigoComanda = FrmMenuComanda.CodComandas[indiceComanda];
                            FrmMenuComanda.numPessoas = FrmMenuComanda.VerificarNumPessoasComanda(FrmMenuComanda.codigoComanda);
                            // In multi mode the people count is asked only for the first comanda;
                            // indiceComanda then moves to the next one.
                            if (PDV.BL.bsPdv.Pdv.ObrigaNumPessoaMesa && !PDV.BL.bsPdv.Parametros.ImprimeMesaLugar && indiceComanda == 0 &&
                                PDV.BL.bsPdv.Parametros.PedeNumPessoasGerarFecharComanda == 1)
                            {
                                FrmMenuComanda.PedeNumeroPessoas(ref FrmMenuComanda.numPessoas);
                            }
                            indiceComanda++;
                        }
                        else
                        {
                            // break leaves the whole loop, not just this comanda.
                            if (!FrmMenuComanda.ValidaComandaFech(FrmMenuComanda.codigoComanda))
                            {
                                break;
                            }
                            // A comanda with partial payments cannot join a sale that already has
                            // products.
                            if (PDV.BL.bsPdv.VendaPdv.listaProd.Any<Produto>() && FrmMenuComanda.ComandaEmPagamentoParcial(FrmMenuComanda.codigoComanda))
                            {
                                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                                {
                                    FrmMenuComanda.nome + " em pagamento parcial."
                                });
                                break;
                            }
                            string queryStatus = "SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = " + FrmMenuComanda.codigoComanda.ToString();
                            DataTable dtStatus = PDV.BL.bsPdv.dbLegacy.GetDataTable(queryStatus);
                            if (!dtStatus.IsNull() && dtStatus.Rows.Count > 0)
                            {
                                comandaAberta = (dtStatus.GetRowCell<int>(0, "STATUS") == 1 || dtStatus.GetRowCell<int>(0, "STATUS") == 3);
                                FrmMenuComanda.numPessoas = FrmMenuComanda.VerificarNumPessoasComanda(FrmMenuComanda.codigoComanda);
                                // People are asked only for comandas with status 1, and only when
                                // the parameters require it.
                                if (comandaAberta && dtStatus.GetRowCell<int>(0, "STATUS") == 1 && PDV.BL.bsPdv.Pdv.ObrigaNumPessoaMesa && !PDV.BL.bsPdv.Parametros.ImprimeMesaLugar &&
                                    PDV.BL.bsPdv.Parametros.PedeNumPessoasGerarFecharComanda == 1)
                                {
                                    FrmMenuComanda.PedeNumeroPessoas(ref FrmMenuComanda.numPessoas);
                                }
                            }
                        }
                        // A closed comanda is dropped from the final status update, and the loop
                        // moves on.
                        if (!comandaAberta)
                        {
                            comandasFechar.Remove(FrmMenuComanda.codigoComanda);
                            PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                            {
                                "Comanda/mesa \n fechada."
                            });
                        }
                        else if (FrmMenuComanda.CmdPossuiAux(FrmMenuComanda.codigoComanda) && !FrmMenuComanda.CmdPossuiProdGeraAux(FrmMenuComanda.codigoComanda))
                        {
                            // Aux items without a main product stop this comanda, which stays in
                            // comandasFechar.
                            PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                            {
                                "Esta " + FrmMenuComanda.nome + " possui produtos auxiliares, mas não possui produto principal."
                            });
                        }
                        else
                        {
                            // With status 1 items remaining, declining ends FecharVenda at once,
                            // so the status 3 update at the end does not run.
                            if (FrmMenuComanda.ItensEmCobranca)
                            {
                                DataSet dsCobranca = PDV.BL.bsPdv.dbLegacy.GetDataSet("SELECT STATUS FROM CMTCOMANDAVDA WHERE STATUS = '1' AND CODCOMANDA = " + FrmMenuComanda.codigoComanda.ToString());
                                if (dsCobranca.Tables[0].Rows.Count > 0 &&
                                    !PDV.BL.bsPdv.ExibirTelaPergunta("COMANDA", "Esta " + FrmMenuComanda.nome + " possui itens com o status EM COBRANÇA e somente estes itens serão impressos! Deseja Continuar ?", true))
                                {
                                    return;
                                }
                            }
                            // Weekday names as compared with CDCOMANDASDIA.DIA_SEMANA.
                            string diaSemana = "";
                            switch (DateTime.Now.DayOfWeek)
                            {
                                case DayOfWeek.Sunday:
                                    diaSemana = "domingo";
                                    break;
                                case DayOfWeek.Monday:
                                    diaSemana = "segunda";
                                    break;
                                case DayOfWeek.Tuesday:
                                    diaSemana = "terca";
                                    break;
                                case DayOfWeek.Wednesday:
                                    diaSemana = "quarta";
                                    break;
                                case DayOfWeek.Thursday:
                                    diaSemana = "quinta";
                                    break;
                                case DayOfWeek.Friday:
                                    diaSemana = "sexta";
                                    break;
                                case DayOfWeek.Saturday:
                                    diaSemana = "sabado";
                                    break;
                            }
                            string queryComandaDia = "select produtocomandadia from cmtcomandavda WHERE STATUS IN('1', '3') AND CODCOMANDA = " + FrmMenuComanda.codigoComanda.ToString() + " and produtocomandadia = 1";
                            DataTable dtComandaDia = PDV.BL.bsPdv.dbLegacy.GetDataTable(queryComandaDia);
                            // Products of the day are added only if the comanda has none yet, so a
                            // repeated closing does not add them again.
                            if (dtComandaDia.Rows.Count == 0)
                            {
                                // Products configured for today's weekday, within their start and
                                // end dates, and not inactive.
                                string queryProdutosDia = string.Concat(new string[]
                                {
                                    "select p.codbarra from CDCOMANDASDIAPRODUTO p inner join CDCOMANDASDIA c on c.id_comanda_dia = p.id_comanda_dia where c.DIA_SEMANA = '",
                                    diaSemana,
                                    "' and data_inicio <= '",
                                    DateTime.Now.Date.ToString(),
                                    "' and data_termino >= '",
                                    DateTime.Now.Date.ToString(),
                                    "' AND c.inativo = 0 "
                                });
                                DataTable dtProdutosDia = PDV.BL.bsPdv.dbLegacy.GetDataTable(queryProdutosDia);
                                if (!dtProdutosDia.IsNull() && dtProdutosDia.Rows.Count > 0)
                                {
                                    for (int i = 0; i < dtProdutosDia.Rows.Count; i++)
                                    {
                                        Produto produto = new Produto();
                                        produto.produto = new Draberix.Solus.GB.MdBuscaProd();
                                        produto.produto.QtdeVenda = 1m;
                                        produto.produto.Pesavel = false;
                                        this.bsBusca.PdvOnline = false;
                                        // PdvOnline is switched off for this lookup, and
                                        // AnalisaProduto must also accept the product before it is
                                        // written.
                                        if (this.bsBusca.TentaBuscar(dtProdutosDia.Rows[i]["codbarra"].ToString(), ref produto.produto, false) &&
                                            FNC.AnalisaProduto(ref produto.produto, produto.produto.CodBarra, produto.produto.VlrPrecoVenda, false, true, false, true, 0.00m))
                                        {
                                            int idItem = 0;
                                            // The looked-up quantity is floored and written as
                                            // that many rows of quantity 1: 2.7 gives 2 rows, 0.5
                                            // gives none.
                                            int qtdeInteira = Math.Floor(produto.produto.QtdeVenda).ToInt32();
                                            produto.produto.QtdeVenda = 1m;
                                            produto.produto.VlrBruto = produto.produto.VlrPrecoVenda;
                                            produto.produtoComandaDia = true;
                                            for (int j = 0; j < qtdeInteira; j++)
                                            {
                                                if (FrmMenuComanda.GravarComanda(ref idItem, FrmMenuComanda.codigoComanda, produto.produto.CodBarra, produto.CodVendedor, 0, produto.produto.VlrPrecoVenda, produto.produto.QtdeVenda, produto.produto.VlrBruto, produto.IdMontagem, produto.IdEmbalagem, produto.produto.CodBarraEmbal, produto.IdEmbalagemPai, produto.produtoComandaDia, ""))
                                                {
                                                    produto.idPdvVendaCfItem = idItem;
                                                }
                                            }
                                        }
                                    }
                                    // Couvert and consumação are recalculated after the new rows
                                    // are written.
                                    this.calculaCouvertConsumacao(FrmMenuComanda.codigoComanda);
                                }
                            }
                            // Two branches. Items whose unit does not allow fractions are grouped
                            // and their QTDE summed, so two rows of one product at qty 1 become
                            // one line of 2. Fractional units stay one line per row. Products
                            // match directly or through CDALTERNATIVO. The unit filter sits in
                            // WHERE on a LEFT JOIN, so an item without a matching unit row is left
                            // out.
                            string queryItens = string.Concat(new string[]
                            {
                                "SELECT C.CODVENDEDOR, C.CODBARRA, P.DESCRNF, SUM(C.QTDE) AS QTDE, C.CODCOMANDA, C.PRECOVENDA, C.CODBARRA_EMBALAGEM, C.IDEMBALAGEM, C.IDMONTAGEM, C.ID_EMBALAGEM_PAI, P.PERCTAXA_SERV AS TAXA  FROM CMTCOMANDAVDA C LEFT outer JOIN CDPRODUTOS P ON P.CODBARRA in  (SELECT A.CODBARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA  WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA)  LEFT OUTER JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE WHERE C.STATUS IN('1', '3') AND C.CODCOMANDA = ",
                                FrmMenuComanda.codigoComanda.ToString(),
                                " and u.PERMFRACIONAR = 'N'  AND C.CODBARRA IN (SELECT A.BARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA  WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P  WHERE P.CODBARRA = C.CODBARRA) GROUP BY p.DESCRNF, C.CODVENDEDOR, C.CODBARRA, C.CODCOMANDA, C.PRECOVENDA, C.CODBARRA_EMBALAGEM, C.IDEMBALAGEM,  C.IDMONTAGEM, C.ID_EMBALAGEM_PAI, P.PERCTAXA_SERV UNION ALL SELECT C.CODVENDEDOR, C.CODBARRA, P.DESCRNF, C.QTDE, C.CODCOMANDA, C.PRECOVENDA, C.CODBARRA_EMBALAGEM, C.IDEMBALAGEM, C.IDMONTAGEM, C.ID_EMBALAGEM_PAI, P.PERCTAXA_SERV AS TAXA  FROM CMTCOMANDAVDA C LEFT outer JOIN CDPRODUTOS P ON P.CODBARRA in (SELECT A.CODBARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA  WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA)  LEFT OUTER JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE WHERE C.STATUS IN('1', '3') AND C.CODCOMANDA = ",
                                FrmMenuComanda.codigoComanda.ToString(),
                                " and u.PERMFRACIONAR = 'S'  AND C.CODBARRA IN ( SELECT A.BARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA  WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA) ORDER BY ID_EMBALAGEM_PAI, C.CODBARRA"
                            });
                            dtItens = PDV.BL.bsPdv.dbLegacy.GetDataTable(queryItens);
                            string queryPercDesconto = "select percdesconto from cmtcomandas where codcomanda = " + FrmMenuComanda.codigoComanda.ToString();
                            DataTable dtPercDesconto = PDV.BL.bsPdv.dbLegacy.GetDataTable(queryPercDesconto);
                            // Rows[0] assumes the comanda row exists, as do the reads of the value
                            // table below.
                            decimal percDesconto = ConvertType.ToDecimal(dtPercDesconto.Rows[0]["percdesconto"]);
                            string queryValores = "select vlrconsumacao, vlrcouvert, paga_couvert from cmtcomandas where codcomanda = " + FrmMenuComanda.codigoComanda.ToString();
                            DataTable dtValores = PDV.BL.bsPdv.dbLegacy.GetDataTable(queryValores);
                            decimal vlrConsumacao = ConvertType.ToDecimal(dtValores.Rows[0]["VLRCONSUMACAO"]);
                            decimal vlrCouvert = ConvertType.ToDecimal(dtValores.Rows[0]["VLRCOUVERT"]);
                            bool pagaCouvert = ConvertType.ToBool(dtValores.Rows[0]["PAGA_COUVERT"]);
                            // Codes above 100 are reduced by 100 before PARAM_PDV is read: 105
                            // reads the row for 5.
                            int codPdv = PDV.BL.bsPdv.Pdv.CodPdv.Trim().ToInt32();
                            codPdv = ((codPdv > 100) ? (codPdv - 100) : codPdv);
                            string queryParamPdv = "select CMD_PERM_FECHAR_SEM_ITENS AS FECHASEMITEM from PARAM_PDV Where pdv = " + codPdv.ToString();
                            DataTable dtParamPdv = PDV.BL.bsPdv.dbLegacy.GetDataTable(queryParamPdv);
                            // CMD_PERM_FECHAR_SEM_ITENS = 'S' allows closing a comanda without
                            // items.
                            bool permiteFecharSemItens = Convert.ToString(dtParamPdv.Rows[0]["FECHASEMITEM"]) == "S";
                            // Couvert is charged when its barcode is configured, the comanda has a
                            // couvert value, and it pays couvert.
                            bool cobraCouvert = !PDV.BL.bsPdv.Parametros.CodBarraComplCouvert.Equals("") && vlrCouvert > 0m && pagaCouvert;
                            // Consumação is charged when its barcode is configured, UsaConsumacao
                            // is 1, and the comanda has a value.
                            bool cobraConsumacao = !PDV.BL.bsPdv.Parametros.CodBarraComplConsumacao.Equals("") && PDV.BL.bsPdv.Parametros.UsaConsumacao == 1 && vlrConsumacao > 0m;
                            StringBuilder stringBuilder = new StringBuilder();
                            // Comandas tied to an event category take couvert and consumação
                            // values from cdevento_categoria.
                            stringBuilder.AppendLine("select comanda.codcomanda, comanda.idevento, comanda.idcategoria, evento.vlrconsumacao, evento.vlrcouvert ");
                            stringBuilder.AppendLine("from cmtcomandas comanda ");
                            stringBuilder.AppendLine("inner join cdevento_categoria evento on evento.idcategoria = comanda.idcategoria and ");
                            stringBuilder.AppendLine("evento.idevento = comanda.idevento ");
                            stringBuilder.AppendLine("where comanda.idevento is not null and ");
                            stringBuilder.AppendLine("comanda.idcategoria is not null and ");
                            stringBuilder.AppendLine("comanda.codcomanda = " + FrmMenuComanda.codigoComanda.ToString());
                            DataTable dtEvento = PDV.BL.bsPdv.dbLegacy.GetDataTable(stringBuilder.ToString());
                            bool valoresEvento = false;
                            if (dtEvento.Rows.Count > 0)
                            {
                                // The event makes charges apply when its consumação is positive,
                                // or its couvert is positive and paid. The comanda's own
                                // consumação then counts only when the event also has one.
                                valoresEvento = (dtEvento.GetCell<int>("vlrconsumacao") > 0 || (dtEvento.GetCell<int>("vlrcouvert") > 0 && pagaCouvert));
                                cobraConsumacao = (cobraConsumacao && dtEvento.GetCell<int>("vlrconsumacao") > 0);
                            }
                            // Empty closing is allowed only when the PDV permits it and nothing is
                            // charged; single mode asks first. The comanda is then closed with
                            // status 2 and dropped from the status 3 update.
                            if (dtItens.Rows.Count < 1 && permiteFecharSemItens && !cobraConsumacao && !cobraCouvert && !valoresEvento)
                            {
                                if (!MultiplasComandas)
                                {
                                    confirmaFechamento = PDV.BL.bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, " Comanda/Mesa " + FrmMenuComanda.codigoComanda.ToString() + " não possui itens \n Confirma o fechamento ? ", false);
                                }
                                if (confirmaFechamento)
                                {
                                    FrmMenuComanda.FecharComanda(FrmMenuComanda.codigoComanda, FrmMenuComanda.numPessoas);
                                    comandasFechar.Remove(FrmMenuComanda.codigoComanda);
                                    // Single mode, or a multi run of one comanda, ends here.
                                    if (!MultiplasComandas || FrmMenuComanda.CodComandas.Count == 1)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                fechadaSemItens = false;
                            }
                            // fechadaSemItens stays true only while every comanda so far took the
                            // empty branch. Such a comanda is dropped and continuar cleared, which
                            // multi mode recomputes below.
                            if (fechadaSemItens)
                            {
                                continuar = false;
                                comandasFechar.Remove(FrmMenuComanda.codigoComanda);
                            }
                            else if (dtItens.Rows.Count > 0 || cobraConsumacao || cobraCouvert || permiteFecharSemItens || valoresEvento)
                            {
                                // Recording the comanda in the sale before the import makes
                                // ValidaComandaFech and the menu options treat it as in use.
                                if (confirmaFechamento)
                                {
                                    PDV.BL.bsPdv.VendaPdv.CodcomandaAtual = FrmMenuComanda.codigoComanda;
                                    PDV.BL.bsPdv.VendaPdv.CodComanda.Add(FrmMenuComanda.codigoComanda);
                                    int codCliente = 0;
                                    string nomeCliente = "";
                                    // A client linked to the comanda in CDCLIENTES is loaded into
                                    // the sale and shown on screen.
                                    dsCliente = PDV.BL.bsPdv.dbLegacy.GetDataSet("SELECT * FROM CDCLIENTES WHERE CODCOMANDA = " + FrmMenuComanda.codigoComanda.ToString());
                                    if (dsCliente.Tables[0].Rows.Count > 0)
                                    {
                                        DataRow rowCliente = dsCliente.Tables[0].Rows[0];
                                        codCliente = ConvertType.ToInt32(rowCliente["CODCLI"]);
                                        nomeCliente = rowCliente["RAZAOSOCIAL"].ToString();
                                    }
                                    // Only a positive client code sets the linked flags; any
                                    // nonzero code loads the client.
                                    if (codCliente > 0)
                                    {
                                        clienteVinculado = true;
                                        GBL.ComandaVinculada = true;
                                    }
                                    if (codCliente != 0)
                                    {
                                        GBL.PedeCliBanco(FrmPedeCliente.TipoBuscaCli.Codigo, codCliente.ToString());
                                        GBL.FrmVendaREF.SetaCliente_UI(nomeCliente);
                                    }
                                    decimal totalDaComanda = 0m;
                                    // The menu hides while items are sold.
                                    // FNC.ComandaImportacaoItens is true during the import and
                                    // reset in finally, even if selling throws.
                                    this.Hide();
                                    FNC.ComandaImportacaoItens = true;
                                    try
                                    {
                                        for (int k = 0; k < dtItens.Rows.Count; k++)
                                        {
                                            DataRow rowItem = dtItens.Rows[k];
                                            // Column 0 of the item query is CODVENDEDOR.
                                            FrmMenuComanda.VendedorLegacy vendedorItem = FrmMenuComanda.BuscarVendedorLocal(Draberix.Class.ConvertValue.ToInt(dtItens.Rows[k][0]));
                                            if (vendedorItem.CodVendedor != 0)
                                            {
                                                PDV.BL.bsPdv.VendaPdv.Vendedor = FrmMenuComanda.VendedorComanda(vendedorItem.CodVendedor);
                                                if (!PDV.BL.bsPdv.VendaPdv.Vendedor.IsNull())
                                                {
                                                    GBL.FrmVendaREF.SetaVendedor_UI(vendedorItem.Nome);
                                                }
                                            }
                                            else if (!rowItem["DESCRNF"].ToString().ToLower().Contains(FrmMenuComanda.str_Couvert.ToLower()))
                                            {
                                                PDV.BL.bsPdv.VendaPdv.Vendedor = null;
                                            }
                                            // The item's vendor code is kept in codVendedorItem
                                            // even when it is 0.
                                            PDV.BL.bsPdv.VendaPdv.codVendedorItem = vendedorItem.CodVendedor;
                                            string codBarra = ConvertType.ToString(rowItem["CODBARRA"]);
                                            PDV.BL.bsPdv.VendaPdv.CodBarra = codBarra;
                                            PDV.BL.bsPdv.VendaPdv.CodObs = "";
                                            PDV.BL.bsPdv.VendaPdv.Qtde = ConvertType.ToDecimal(rowItem["QTDE"]);
                                            qtdeItem = PDV.BL.bsPdv.VendaPdv.Qtde;
                                            PDV.BL.bsPdv.VendaPdv.IdVdaComb = 0;
                                            PDV.BL.bsPdv.VendaPdv.VlrProduto = ConvertType.ToDecimal(rowItem["PRECOVENDA"]);
                                            vlrItem = PDV.BL.bsPdv.VendaPdv.VlrProduto;
                                            PDV.BL.bsPdv.VendaPdv.VendePeloTotal = false;
                                            PDV.BL.bsPdv.VendaPdv.idMontagem = ConvertType.ToInt32(rowItem["IDMONTAGEM"]);
                                            // A nonzero IDMONTAGEM marks the line as a composed
                                            // product.
                                            PDV.BL.bsPdv.VendaPdv.ProdMontado = (PDV.BL.bsPdv.VendaPdv.idMontagem != 0);
                                            PDV.BL.bsPdv.VendaPdv.ProdImportado = true;
                                            PDV.BL.bsPdv.VendaPdv.QtdeInfo = true;
                                            PDV.BL.bsPdv.VendaPdv.SeparaUnidade = false;
                                            PDV.BL.bsPdv.VendaPdv.CodBarraEmbalagem = ConvertType.ToString(rowItem["CODBARRA_EMBALAGEM"]);
                                            PDV.BL.bsPdv.VendaPdv.idEmbalagem = ConvertType.ToInt32(rowItem["IDEMBALAGEM"]);
                                            PDV.BL.bsPdv.VendaPdv.idEmbPai = ConvertType.ToInt32(rowItem["ID_EMBALAGEM_PAI"]);
                                            // Items without a package clear the package barcode
                                            // before selling.
                                            if (PDV.BL.bsPdv.VendaPdv.idEmbalagem == 0)
                                            {
                                                PDV.BL.bsPdv.VendaPdv.CodBarraEmbalagem = "";
                                                ignoraItem = false;
                                            }
                                            if (!ignoraItem)
                                            {
                                                bool tentarNovamente = false;
                                                bool itemNaoVendido = false;
                                                do
                                                {
                                                    // VendeProdutoPDV sells using the VendaPdv fields
                                                    // set above.
                                                    if (PDV.BL.bsPdv.VendaPdv.VendeProdutoPDV(false, true, false, -1))
                                                    {
                                                        itemVendido = true;
                                                        itemNaoVendido = false;
                                                        tentarNovamente = false;
                                                        // The comanda total uses the comanda row's price and
                                                        // quantity: 3 x 12.50 adds 37.50.
                                                        totalDaComanda += vlrItem * qtdeItem;
                                                        // The fee comes from the line just sold, the last in
                                                        // listaProd. It is taken only when a fee product
                                                        // exists, the line carries a fee, and it is not the
                                                        // couvert or consumação line.
                                                        if (PDV.BL.bsPdv.VendaPdv.existeProdTxServico && PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrTaxaServico > 0m &&
                                                            PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].produto.CodBarra != PDV.BL.bsPdv.Parametros.CodBarraComplConsumacao &&
                                                            PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].produto.CodBarra != PDV.BL.bsPdv.Parametros.CodBarraComplCouvert)
                                                        {
                                                            if (taxasServico.Count == 0)
                                                            {
                                                                TaxaServico primeiraTaxa = new TaxaServico();
                                                                // With CalcVlrLiquidoTxServico the fee is reduced by
                                                                // the comanda's percentage discount: fee 10 at 15%
                                                                // gives 8.50. Fees that round to 0.00 are not kept.
                                                                primeiraTaxa.vlrTaxaServico = (PDV.BL.bsPdv.Parametros.CalcVlrLiquidoTxServico.ToBool() ? (PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrTaxaServico - PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrTaxaServico * (percDesconto / 100m)) : PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrTaxaServico);
                                                                primeiraTaxa.CodVendedor = PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].CodVendedor;
                                                                if (Math.Round(primeiraTaxa.VlrTaxServico, 2) > 0m)
                                                                {
                                                                    taxasServico.Add(primeiraTaxa);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                TaxaServico taxaServico = new TaxaServico();
                                                                taxaServico.vlrTaxaServico = (PDV.BL.bsPdv.Parametros.CalcVlrLiquidoTxServico.ToBool() ? (PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrTaxaServico - PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrTaxaServico * (percDesconto / 100m)) : PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrTaxaServico);
                                                                taxaServico.CodVendedor = PDV.BL.bsPdv.VendaPdv.listaProd[PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1].CodVendedor;
                                                                bool novoVendedor = true;
                                                                // A vendor already in the list gets this fee added
                                                                // to its entry; a new vendor gets a new entry.
                                                                for (int l = 0; l < taxasServico.Count; l++)
                                                                {
                                                                    if (taxaServico.CodVendedor == taxasServico[l].CodVendedor)
                                                                    {
                                                                        novoVendedor = false;
                                                                        taxasServico[l].VlrTaxServico += taxaServico.VlrTaxServico;
                                                                    }
                                                                }
                                                                if (novoVendedor && Math.Round(taxaServico.VlrTaxServico, 2) > 0m)
                                                                {
                                                                    taxasServico.Add(taxaServico);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A failed sale asks whether to retry. Declining
                                                        // records the line in listProdsErrosComanda and
                                                        // flags the comanda as erroneous.
                                                        itemNaoVendido = true;
                                                        tentarNovamente = GBL.ExibeTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro no fechamento da\n Comanda/Mesa: " + PDV.BL.bsPdv.VendaPdv.CodcomandaAtual.ToString() + " ! \n Produto Cód.Barra : " + codBarra + "\n Deseja tentar vender o item novamente ?", false);
                                                    }
                                                }
                                                while (tentarNovamente);
                                                if (itemNaoVendido)
                                                {
                                                    erroFechComanda = true;
                                                    DadosComanda dadosComanda = new DadosComanda();
                                                    dadosComanda.codBarra = codBarra;
                                                    dadosComanda.codComanda = PDV.BL.bsPdv.VendaPdv.CodcomandaAtual;
                                                    dadosComanda.vlrTotal = (qtdeItem * vlrItem).ToDecimal(2);
                                                    this.listProdsErrosComanda.Add(dadosComanda);
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        FNC.ComandaImportacaoItens = false;
                                    }
                                    // The comanda goes on when nothing failed or at least one of
                                    // its lines sold. Five lines with two failures continue; two
                                    // lines with two failures go to the rollback branch.
                                    if (!erroFechComanda || dtItens.Rows.Count > this.listProdsErrosComanda.Count((DadosComanda d) => d.codComanda == PDV.BL.bsPdv.VendaPdv.CodcomandaAtual))
                                    {
                                        ComandaBO comandaBO = new ComandaBO(PDV.BL.bsPdv.dbLegacyComanda, PDV.BL.bsPdv.par);
                                        // Couvert and consumação lines of this comanda already in
                                        // the sale are taken out of the base total before the
                                        // calculation, as long as the total covers them.
                                        decimal totalSemComplementos = totalDaComanda;
                                        List<Produto> complementos = PDV.BL.bsPdv.VendaPdv.listaProd.FindAll((Produto p) => (p.produto.CodBarra == PDV.BL.bsPdv.Parametros.CodBarraComplCouvert || p.produto.CodBarra == PDV.BL.bsPdv.Parametros.CodBarraComplConsumacao) && p.codComanda == PDV.BL.bsPdv.VendaPdv.CodcomandaAtual);
                                        if (complementos != null && complementos.Count > 0)
                                        {
                                            decimal totalComplementos = complementos.Sum((Produto p) => p.produto.VlrBruto);
                                            if (totalDaComanda >= totalComplementos)
                                            {
                                                totalSemComplementos -= totalComplementos;
                                            }
                                        }
                                        // May sell a couvert line; when it does, success sets
                                        // erroFechComanda back to false.
                                        mdValoresCalculo valoresCalculo = this.AdicionarCouvertComanda(vlrConsumacao, vlrCouvert, totalSemComplementos, comandaBO, ref totalDaComanda, ref indiceComanda, ref erroFechComanda, ref this.listProdsErrosComanda, pagaCouvert);
                                        if (!erroFechComanda)
                                        {
                                            itemVendido = true;
                                        }
                                        // Commission is off while couvert and consumação are
                                        // handled.
                                        PDV.BL.bsPdv.VendaPdv.Usa_comissao = false;
                                        // Consumação is sold with commission off, and commission
                                        // is switched back on right after.
                                        if (valoresCalculo.vlrConsumacaoCalculado > 0m)
                                        {
                                            totalDaComanda = this.IncluiConsumacaoComanda(totalDaComanda, valoresCalculo, ref indiceComanda, ref erroFechComanda, ref this.listProdsErrosComanda);
                                            PDV.BL.bsPdv.VendaPdv.Usa_comissao = true;
                                            if (!erroFechComanda)
                                            {
                                                itemVendido = true;
                                            }
                                        }
                                        // Service fees are sold once: after the last comanda of a
                                        // multi run, or now in single mode.
                                        if ((MultiplasComandas && FrmMenuComanda.CodComandas.Count == indiceComanda) || !MultiplasComandas)
                                        {
                                            // Fees need both collected amounts and a configured
                                            // fee product.
                                            if (taxasServico.Count > 0 && PDV.BL.bsPdv.VendaPdv.existeProdTxServico)
                                            {
                                                decimal totalTaxas = 0m;
                                                for (int m = 0; m < taxasServico.Count; m++)
                                                {
                                                    bool tentarTaxaNovamente = false;
                                                    bool taxaNaoVendida = false;
                                                    PDV.BL.bsPdv.VendaPdv.Usa_comissao = false;
                                                    PDV.BL.bsPdv.VendaPdv.CodBarra = PDV.BL.bsPdv.Parametros.CodBarraComplTxServico;
                                                    PDV.BL.bsPdv.VendaPdv.CodObs = "";
                                                    PDV.BL.bsPdv.VendaPdv.Qtde = 1m;
                                                    qtdeItem = PDV.BL.bsPdv.VendaPdv.Qtde;
                                                    PDV.BL.bsPdv.VendaPdv.IdVdaComb = 0;
                                                    // Each vendor's fee becomes one line of quantity 1
                                                    // at the rounded value.
                                                    PDV.BL.bsPdv.VendaPdv.VlrProduto = Math.Round(taxasServico[m].VlrTaxServico, 2);
                                                    totalTaxas += PDV.BL.bsPdv.VendaPdv.VlrProduto;
                                                    vlrItem = PDV.BL.bsPdv.VendaPdv.VlrProduto;
                                                    PDV.BL.bsPdv.VendaPdv.VendePeloTotal = false;
                                                    PDV.BL.bsPdv.VendaPdv.idMontagem = 0;
                                                    PDV.BL.bsPdv.VendaPdv.ProdMontado = false;
                                                    PDV.BL.bsPdv.VendaPdv.ProdImportado = true;
                                                    PDV.BL.bsPdv.VendaPdv.QtdeInfo = true;
                                                    PDV.BL.bsPdv.VendaPdv.SeparaUnidade = false;
                                                    PDV.BL.bsPdv.VendaPdv.CodBarraEmbalagem = null;
                                                    PDV.BL.bsPdv.VendaPdv.idEmbalagem = 0;
                                                    PDV.BL.bsPdv.VendaPdv.idEmbPai = 0;
                                                    // The fee line is attributed to the vendor who
                                                    // earned it, and the screen shows that vendor when
                                                    // known.
                                                    PDV.BL.bsPdv.VendaPdv.codVendedorItem = taxasServico[m].CodVendedor;
                                                    FrmMenuComanda.VendedorLegacy vendedorTaxa = FrmMenuComanda.BuscarVendedorLocal(PDV.BL.bsPdv.VendaPdv.codVendedorItem);
                                                    if (vendedorTaxa.CodVendedor != 0)
                                                    {
                                                        PDV.BL.bsPdv.VendaPdv.Vendedor = FrmMenuComanda.VendedorComanda(vendedorTaxa.CodVendedor);
                                                        if (!PDV.BL.bsPdv.VendaPdv.Vendedor.IsNull())
                                                        {
                                                            GBL.FrmVendaREF.SetaVendedor_UI(vendedorTaxa.Nome);
                                                        }
                                                    }
                                                    if (m == taxasServico.Count - 1)
                                                    {
                                                        // The last fee line carries the total of all fee
                                                        // lines in vlrProdTx, which is reset to 0 after the
                                                        // sale.
                                                        PDV.BL.bsPdv.VendaPdv.vlrProdTx = totalTaxas;
                                                        do
                                                        {
                                                            if (PDV.BL.bsPdv.VendaPdv.VendeProdutoPDV(true, true, false, -1))
                                                            {
                                                                itemVendido = true;
                                                                taxaNaoVendida = false;
                                                                tentarTaxaNovamente = false;
                                                                totalDaComanda += vlrItem * qtdeItem;
                                                                // After a fee line sells, the sale's running
                                                                // TaxaServico is zeroed.
                                                                PDV.BL.bsPdv.VendaPdv.Valores.TaxaServico = 0m;
                                                            }
                                                            else
                                                            {
                                                                taxaNaoVendida = true;
                                                                tentarTaxaNovamente = true;
                                                            }
                                                            if (tentarTaxaNovamente)
                                                            {
                                                                tentarTaxaNovamente = GBL.ExibeTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro no fechamento da\n Comanda/Mesa: " + PDV.BL.bsPdv.VendaPdv.CodcomandaAtual.ToString() + " ! \n Produto Taxa de serviço\n Deseja tentar incluir o item novamente ?", false);
                                                            }
                                                        }
                                                        while (tentarTaxaNovamente);
                                                        PDV.BL.bsPdv.VendaPdv.vlrProdTx = 0m;
                                                    }
                                                    else
                                                    {
                                                        do
                                                        {
                                                            if (PDV.BL.bsPdv.VendaPdv.VendeProdutoPDV(true, true, false, -1))
                                                            {
                                                                itemVendido = true;
                                                                taxaNaoVendida = false;
                                                                tentarTaxaNovamente = false;
                                                                totalDaComanda += vlrItem * qtdeItem;
                                                                PDV.BL.bsPdv.VendaPdv.Valores.TaxaServico = 0m;
                                                            }
                                                            else
                                                            {
                                                                taxaNaoVendida = true;
                                                                tentarTaxaNovamente = true;
                                                            }
                                                            if (tentarTaxaNovamente)
                                                            {
                                                                tentarTaxaNovamente = GBL.ExibeTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro no fechamento da\n Comanda/Mesa: " + PDV.BL.bsPdv.VendaPdv.CodcomandaAtual.ToString() + " ! \n Produto Taxa de serviço\n Deseja tentar incluir o item novamente ?", false);
                                                            }
                                                        }
                                                        while (tentarTaxaNovamente);
                                                    }
                                                    // An unsold fee line is recorded without a value, so
                                                    // it adds 0 to the unsold total.
                                                    if (taxaNaoVendida)
                                                    {
                                                        DadosComanda dadosTaxa = new DadosComanda();
                                                        dadosTaxa.codBarra = PDV.BL.bsPdv.Parametros.CodBarraComplTxServico;
                                                        dadosTaxa.codComanda = PDV.BL.bsPdv.VendaPdv.CodcomandaAtual;
                                                        this.listProdsErrosComanda.Add(dadosTaxa);
                                                    }
                                                    PDV.BL.bsPdv.VendaPdv.Usa_comissao = true;
                                                }
                                            }
                                        }
                                        // VLRDESCONTO is read after every line of the comanda was
                                        // handled.
                                        string queryDesconto = "SELECT VLRDESCONTO FROM CMTCOMANDAS WHERE CODCOMANDA = '" + FrmMenuComanda.codigoComanda.ToString() + "'";
                                        DataSet dsDesconto = PDV.BL.bsPdv.dbLegacy.GetDataSet(queryDesconto);
                                        DataRow rowDesconto = dsDesconto.Tables[0].Rows[0];
                                        decimal vlrDesconto = ConvertType.ToDecimal(rowDesconto["VLRDESCONTO"]);
                                        // A comanda whose total is zero or less, with no errors,
                                        // is closed right away with status 2.
                                        if (totalDaComanda <= 0m && !erroFechComanda)
                                        {
                                            FrmMenuComanda.FecharComanda(FrmMenuComanda.codigoComanda, FrmMenuComanda.numPessoas);
                                        }
                                        else if (erroFechComanda && dtItens.Rows.Count < this.listProdsErrosComanda.Count)
                                        {
                                            // When errors occurred and the run's failure list
                                            // holds more entries than this comanda has lines, the
                                            // comanda leaves the sale and the selection, the index
                                            // steps back, and the loop ends.
                                            confirmaFechamento = true;
                                            PDV.BL.bsPdv.VendaPdv.CodComanda.Remove(PDV.BL.bsPdv.VendaPdv.CodcomandaAtual);
                                            FrmMenuComanda.CodComandas.Remove(PDV.BL.bsPdv.VendaPdv.CodcomandaAtual);
                                            PDV.BL.bsPdv.VendaPdv.CodcomandaAtual = 0;
                                            indiceComanda = ((indiceComanda == 0) ? indiceComanda : (indiceComanda - 1));
                                            erroFechComanda = true;
                                            PDV.BL.bsPdv.VendaPdv.Vendedor = null;
                                            GBL.FrmVendaREF.SetaVendedor_UI("");
                                            break;
                                        }
                                        // The discount is set only for comandas with a nonzero
                                        // total.
                                        if (totalDaComanda != 0m)
                                        {
                                            FrmMenuComanda.vlrDescontoComanda = vlrDesconto;
                                        }
                                        PDV.BL.bsPdv.VendaPdv.Usa_comissao = true;
                                        // Marks the coupon open, records the discount for this
                                        // comanda, adds it to the sale totals and saves the sale.
                                        PDV.BL.FNC.CupomAberto(true);
                                        PDV.BL.Classes.DescontosComandas descontoComanda = new PDV.BL.Classes.DescontosComandas
                                        {
                                            CodComanda = FrmMenuComanda.codigoComanda,
                                            VlrDescontoComanda = FrmMenuComanda.vlrDescontoComanda
                                        };
                                        PDV.BL.bsPdv.VendaPdv.ListaDescontoComandas.Add(descontoComanda);
                                        PDV.BL.bsPdv.VendaPdv.Valores.Desconto += FrmMenuComanda.vlrDescontoComanda;
                                        PDV.BL.bsPdv.VendaPdv.DescontoComandas += FrmMenuComanda.vlrDescontoComanda;
                                        PDV.BL.bsPdv.VendaPdv.GravaVendaCf(false);
                                    }
                                    else
                                    {
                                        // Rollback when every line of the comanda failed: it
                                        // leaves the sale and the selection, and the vendor is
                                        // cleared from sale and screen.
                                        PDV.BL.bsPdv.VendaPdv.Usa_comissao = true;
                                        confirmaFechamento = true;
                                        PDV.BL.bsPdv.VendaPdv.CodComanda.Remove(PDV.BL.bsPdv.VendaPdv.CodcomandaAtual);
                                        FrmMenuComanda.CodComandas.Remove(PDV.BL.bsPdv.VendaPdv.CodcomandaAtual);
                                        PDV.BL.bsPdv.VendaPdv.CodcomandaAtual = 0;
                                        indiceComanda = ((indiceComanda == 0) ? indiceComanda : (indiceComanda - 1));
                                        erroFechComanda = true;
                                        PDV.BL.bsPdv.VendaPdv.Vendedor = null;
                                        GBL.FrmVendaREF.SetaVendedor_UI("");
                                    }
                                }
                                else
                                {
                                    // Closing not confirmed: the comanda leaves the final update
                                    // with a warning.
                                    comandasFechar.Remove(FrmMenuComanda.codigoComanda);
                                    PDV.BL.bsPdv.ExibirTelaMsg("Atenção ", new List<string>
                                    {
                                        FrmMenuComanda.nome + " '" + FrmMenuComanda.codigoComanda.ToString() + "' sem itens."
                                    });
                                }
                            }
                            else
                            {
                                // Nothing to import and nothing to charge: same handling as an
                                // unconfirmed closing.
                                comandasFechar.Remove(FrmMenuComanda.codigoComanda);
                                PDV.BL.bsPdv.ExibirTelaMsg("Atenção ", new List<string>
                                {
                                    FrmMenuComanda.nome + " '" + FrmMenuComanda.codigoComanda.ToString() + "' sem itens."
                                });
                            }
                        }
                    }
                    else
                    {
                        // The legacy connection was lost after the prompt: only the server message
                        // is shown.
                        FrmMenuComanda.ExibirErroServComanda();
                    }
                }
                else
                {
                    // Prompt cancelled: multi mode stops and the number is cleared.
                    if (MultiplasComandas)
                    {
                        continuar = false;
                    }
                    FrmMenuComanda.codigoComanda = 0;
                }
                if (MultiplasComandas)
                {
                    // Multi mode continues while unread comandas remain.
                    continuar = (FrmMenuComanda.CodComandas.Count > indiceComanda);
                }
            }
            while (continuar);
            // Errors with nothing sold: a linked client is removed from the sale, and the method
            // returns without setting status 3.
            if (erroFechComanda && !itemVendido)
            {
                if (clienteVinculado)
                {
                    PDV.BL.bsPdv.VendaPdv.cadClienteVenda = new CadCliente();
                    GBL.FrmVendaREF.SetaCliente_UI("");
                    GBL.Repaint(this);
                }
                return;
            }
            // comandaAtual starts at 0, so the first entry always opens with a comanda header.
            string mensagemErros = "";
            decimal totalNaoVendido = 0m;
            int comandaAtual = 0;
            // Builds one report grouped by comanda and sums the unsold values. GBL.msgErroComanda
            // is set only while the message is shown.
            if (this.listProdsErrosComanda.Count > 0)
            {
                foreach (DadosComanda itemErro in this.listProdsErrosComanda)
                {
                    // Entries are appended comanda by comanda, so those of one comanda are
                    // adjacent and share one header.
                    if (comandaAtual == itemErro.codComanda)
                    {
                        mensagemErros = mensagemErros + " Cód.Barra: " + itemErro.codBarra + ", Valor : R$ " + itemErro.vlrTotal.ToString() + "\n";
                    }
                    else
                    {
                        mensagemErros = mensagemErros + "Comanda/Mesa :" + itemErro.codComanda.ToString() + "\n";
                        comandaAtual = itemErro.codComanda;
                        mensagemErros = mensagemErros + " Cód.Barra: " + itemErro.codBarra + ", Valor : R$ " + itemErro.vlrTotal.ToString() + "\n";
                    }
                    totalNaoVendido += itemErro.vlrTotal;
                }
                mensagemErros = mensagemErros + "Valor total itens não vendidos R$" + totalNaoVendido.ToString();
                GBL.msgErroComanda = true;
                GBL.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    "Itens não vendidos \n" + mensagemErros
                });
                GBL.msgErroComanda = false;
            }
            else if (PDV.BL.bsPdv.Parametros.ImprimeRemotoFecharComanda == 1 && FrmMenuComanda.codigoComanda > 0)
            {
                // With remote printing on close, the operator may edit the coupon observation.
                // Cancelling keeps the current text, or an empty one when none was set.
                GBL.TelaVendaFoco = false;
                FrmObservacao frmObservacao = new FrmObservacao(null);
                frmObservacao.txtObservacao.Text = PDV.BL.bsPdv.VendaPdv.ObservacaoCupom;
                frmObservacao.txtObservacao.SelectAll();
                frmObservacao.txtObs.Text = "Observação do cupom";
                Window ownerWindow = GBL.GetOwnerWindow();
                if (ownerWindow != null)
                {
                    frmObservacao.Owner = ownerWindow;
                }
                if (frmObservacao.ShowDialog() == true)
                {
                    PDV.BL.bsPdv.VendaPdv.ObservacaoCupom = frmObservacao.Observacao;
                }
                else if (string.IsNullOrEmpty(PDV.BL.bsPdv.VendaPdv.ObservacaoCupom))
                {
                    PDV.BL.bsPdv.VendaPdv.ObservacaoCupom = "";
                }
                // Screen ownership and focus return to the sale window.
                GBL.TelaOwner = GBL.FrmVendaREF;
                GBL.TelaVendaFoco = true;
            }
            // Single mode only: the comanda's active partial payments become payment forms of the
            // sale, each through its own financial launch. The sale totals and screen then show
            // the amount already paid.
            if (!MultiplasComandas && FrmMenuComanda.codigoComanda > 0)
            {
                DataTable pgtoParcialComanda = FrmMenuComanda.GetPgtoParcialComanda(FrmMenuComanda.codigoComanda);
                if (pgtoParcialComanda?.Rows.Count > 0)
                {
                    List<PDV.BL.Classes.FormaPgtoParcialMesa> formasParciais = new List<PDV.BL.Classes.FormaPgtoParcialMesa>();
                    foreach (DataRow rowParcial in pgtoParcialComanda.Rows)
                    {
                        PDV.BL.Classes.FormaPgtoParcialMesa formaLida = new PDV.BL.Classes.FormaPgtoParcialMesa
                        {
                            Id = ConvertType.ToInt32(rowParcial["ID"]),
                            Status = ConvertType.ToInt32(rowParcial["STATUS"]),
                            VlrFormapgto = ConvertType.ToDecimal(rowParcial["VLRFORMAPGTO"]),
                            Descricao = ConvertType.ToString(rowParcial["DESCRICAO"]),
                            Hora = ConvertType.ToDateTime(rowParcial["HORA"]),
                            CodComanda = ConvertType.ToInt32(rowParcial["CODCOMANDA"]),
                            CodPdv = ConvertType.ToInt32(rowParcial["CODPDV"]),
                            CodFormaPgto = ConvertType.ToInt32(rowParcial["CODFORMAPGTO"]),
                            CodCond = ConvertType.ToInt32(rowParcial["CODCOND"]),
                            CodAdministradora = ConvertType.ToInt32(rowParcial["CODADMINISTRADORA"]),
                            Data = ConvertType.ToDateTime(rowParcial["DATA"])
                        };
                        formasParciais.Add(formaLida);
                    }
                    foreach (PDV.BL.Classes.FormaPgtoParcialMesa formaParcial in formasParciais)
                    {
                        _FormaPGTO formaPgto = new _FormaPGTO();
                        formaPgto.Descricao = formaParcial.Descricao;
                        formaPgto.ValorPago = formaParcial.VlrFormapgto;
                        formaPgto.IDAdministradora = formaParcial.CodAdministradora;
                        formaPgto.CondPagto = new Draberix.Solus.GF.MdCondicaoPgto(0m);
                        formaPgto.CodForma = formaParcial.CodFormaPgto;
                        formaPgto.IDCondicao = formaParcial.CodCond;
                        formaPgto.DataHoraEmissao = formaParcial.Data;
                        formaPgto.LancarBaixadoFinanceiroReceber = true;
                        formaPgto.PgtoParcial = true;
                        // Each payment gets its own financial object over the local database.
                        Draberix.Solus.GF.BsLancFinanceiro lancFinanceiro = new Draberix.Solus.GF.BsLancFinanceiro(PDV.BL.bsPdv.dbLocal, PDV.BL.bsPdv.TrataErro, -1, -1);
                        // Without a condition, the first condition generated for the form is used
                        // and described as A VISTA. condicoes[0] assumes at least one exists.
                        lancFinanceiro.VendaSemCond = formaParcial.CodCond <= 0;
                        if (lancFinanceiro.VendaSemCond)
                        {
                            lancFinanceiro.TaxaFormaCond = formaPgto.TaxaForma;
                            List<Draberix.Solus.GF.MdCondicaoPgto> condicoes = lancFinanceiro.preencherCondicoes(PDV.BL.bsPdv.ObjSimulacaoPgto, formaPgto.CodForma, formaParcial.VlrFormapgto, false);
                            formaPgto.CondPagto = lancFinanceiro.preencherCondicao(formaParcial.CodFormaPgto, condicoes[0].CodCondPagto, formaParcial.VlrFormapgto, 0m, 0m);
                            formaPgto.CondPagto.Descricao = "A VISTA";
                        }
                        else
                        {
                            formaPgto.CondPagto = lancFinanceiro.preencherCondicao(formaParcial.CodFormaPgto, formaParcial.CodCond, formaParcial.VlrFormapgto, 0m, 0m);
                        }
                        // Due-day variation, commission discount and surcharge come from the
                        // form/condition table when the pair exists, otherwise they are zero.
                        cad_forma_cond_pgto formaCondPgto = PDV.BL.bsPdv.FormaCondPagto.Find((cad_forma_cond_pgto f) => f.id_forma_pgto == formaParcial.CodFormaPgto && f.id_cond_pgto == formaParcial.CodCond);
                        if (formaCondPgto == null)
                        {
                            formaPgto.VarDiasDtVenc = 0;
                            formaPgto.DescComissao = 0m;
                            formaPgto.VlrAcrescimo = 0m;
                        }
                        else
                        {
                            formaPgto.VarDiasDtVenc = formaCondPgto.num_variacao_dia_vcto;
                            formaPgto.DescComissao = formaCondPgto.perc_desconto_comissao;
                            formaPgto.VlrAcrescimo = formaPgto.CondPagto.VlrAcrescimo + formaPgto.CondPagto.VlrTaxa;
                        }
                        // The launch is a credit from a coupon for the current store, operator and
                        // client, for the partial value.
                        Draberix.Solus.GF.RalmefenInicial ralmefenInicial = new Draberix.Solus.GF.RalmefenInicial
                        {
                            aOrigemLancamento = Draberix.Solus.GF.EnmOrigemLancamento.Cupom,
                            codLoja = PDV.BL.bsPdv.Empresa.IdEmpresa,
                            codUser = PDV.BL.bsPdv.OperadorCaixa.IdOperador,
                            dtEmissao = PDV.BL.FNC.RetornaDataHoraSistema(),
                            oCodCliForn = ((PDV.BL.bsPdv.VendaPdv.cadClienteVenda != null) ? PDV.BL.bsPdv.VendaPdv.cadClienteVenda.IdCliente : 0),
                            oTipoLancamento = Draberix.Solus.GF.EnmTipoLancamento.Credito,
                            vlrTotal = formaParcial.VlrFormapgto,
                            idRef = -1
                        };
                        lancFinanceiro.iniciar(ralmefenInicial);
                        // addForma generates the installments for the form and condition, and
                        // mensagemErros receives its messages.
                        lancFinanceiro.addForma(PDV.BL.bsPdv.Pdv.IdEmpresa, out mensagemErros, formaPgto.CodForma, formaPgto.CondPagto.CodCondPagto, formaPgto.IDAdministradora, formaPgto.CondPagto.VlrBruto, 0m, 0m, null, Draberix.Solus.GF.EnmTipoCalculo.Fora);
                        List<Draberix.Solus.GF.MdParcela> parcelas = lancFinanceiro.getParcelas();
                        formaPgto.CondPagto.ObjParcelas = new List<Draberix.Solus.GF.MdParcela>();
                        foreach (Draberix.Solus.GF.MdParcela parcela in parcelas)
                        {
                            formaPgto.CondPagto.ObjParcelas.Add(parcela);
                        }
                        // Forms with more than one installment open the installment screen, and a
                        // confirmed edit replaces the installments.
                        if (formaPgto.CondPagto.NumParcelas > 1)
                        {
                            List<Draberix.Solus.GF.MdParcela> parcelasRecalc = formaPgto.CondPagto.ObjParcelas;
                            if (GBL.ExibeParcelas(ref parcelasRecalc, lancFinanceiro, formaPgto.CondPagto.VlrLiquido))
                            {
                                formaPgto.CondPagto.ObjParcelas = parcelasRecalc;
                            }
                        }
                        List<Draberix.Solus.GF.MdParcelaAdm> parcelasAdm = lancFinanceiro.getParcelasAdm();
                        foreach (Draberix.Solus.GF.MdParcelaAdm parcelaAdm in parcelasAdm)
                        {
                            formaPgto.CondPagto.ObjParcelasAdm.Add(parcelaAdm);
                        }
                        PDV.BL.bsPdv.VendaPdv.FormasList.Add(formaPgto);
                    }
                    // Flags the sale as having a partial payment, which disables both closing
                    // options the next time the menu builds them.
                    PDV.BL.bsPdv.VendaPdv.ExistePagamentoParcial = true;
                    // Pago is the sum of the partial payments: 30 and 20 give 50.
                    PDV.BL.bsPdv.VendaPdv.Valores.Pago = formasParciais.Sum((PDV.BL.Classes.FormaPgtoParcialMesa n) => n.VlrFormapgto);
                    // Recomputes the remaining value and refreshes the subtotal grid and the paid
                    // and remaining labels.
                    PDV.BL.bsPdv.VendaPdv.Valores.Executar(PDV.BL.bsPdv.VendaPdv.vlr_subtotal, true);
                    PDV.BL.bsPdv.AtualizaGridVolumeSubtotal(PDV.BL.bsPdv.VendaPdv.listaProd.Count - 1, false, false, false);
                    GBL.FrmVendaREF.txbPreDesconto.Text = PDV.BL.bsPdv.VendaPdv.Valores.Pago.ToDecimal(2).ToString("###,###,##0.00");
                    GBL.FrmVendaREF.lblPreDesconto.Text = "Vlr Pago:";
                    GBL.FrmVendaREF.txbPgtoParcial.Text = PDV.BL.bsPdv.VendaPdv.Valores.Restante.ToDecimal(2).ToString("###,###,##0.00");
                    GBL.FrmVendaREF.gridPgtoParcial.Visibility = Visibility.Visible;
                    GBL.FrmVendaREF.gPreDesconto.Visibility = Visibility.Visible;
                }
            }
            // Comandas still pending get status 3, so ComandaEmCobranca returns true for them and
            // editing asks to reopen.
            foreach (int codComandaFechar in comandasFechar)
            {
                FrmMenuComanda.SetStatusComanda(codComandaFechar, 3);
            }
        }

        /// <summary>
        /// Sells the consumação line, retrying while the operator agrees; an unsold line is
        /// recorded with its calculated value. Returns the total, increased by the value when sold.
        /// </summary>
        private decimal IncluiConsumacaoComanda(decimal totalDaComanda, mdValoresCalculo calculoComanda, ref int indexCodComanda, ref bool erroFechComanda, ref List<DadosComanda> listProdsErrosComanda)
        {
            bool tentarNovamente = false;
            bool consumacaoNaoVendida = false;
            do
            {
                if (!this.IncluiConsumacao(ref totalDaComanda, calculoComanda.vlrConsumacaoCalculado))
                {
                    tentarNovamente = GBL.ExibeTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro no fechamento da\n Comanda/Mesa: " + PDV.BL.bsPdv.VendaPdv.CodcomandaAtual.ToString() + " ! \n Produto Consumação\n Deseja tentar vender o item novamente ?", false);
                    erroFechComanda = true;
                    consumacaoNaoVendida = true;
                }
                else
                {
                    tentarNovamente = false;
                    consumacaoNaoVendida = false;
                }
            }
            while (tentarNovamente);
            if (consumacaoNaoVendida)
            {
                DadosComanda dadosComanda = new DadosComanda();
                dadosComanda.codBarra = PDV.BL.bsPdv.Parametros.CodBarraComplConsumacao;
                dadosComanda.codComanda = PDV.BL.bsPdv.VendaPdv.CodcomandaAtual;
                dadosComanda.vlrTotal = calculoComanda.vlrConsumacaoCalculado.ToDecimal(2);
                listProdsErrosComanda.Add(dadosComanda);
            }
            return totalDaComanda;
        }

        /// <summary>
        /// Runs the business calculation for the current comanda over the base total, then sells
        /// the couvert when it applies. When nothing was registered for consumação but a couvert
        /// was, and the calculation gave zero, the registered couvert is charged: registered 15,
        /// calculated 0 gives 15. Returns the calculation so the caller can sell consumação.
        /// </summary>
        private mdValoresCalculo AdicionarCouvertComanda(decimal vlrCons, decimal vlrCouv, decimal vltTotalComanda, ComandaBO bsComanda, ref decimal totalDaComanda, ref int indexCodComanda, ref bool erroFechComanda, ref List<DadosComanda> listProdsErrosComanda, bool pagaCouver)
        {
            // Couvert inclusion follows the same rule as the consultation: off when there is
            // couvert but no consumação.
            mdValoresCalculo valoresCalculo = new mdValoresCalculo(PDV.BL.bsPdv.Parametros.UsaConsumacao.ToBool(), (PDV.BL.bsPdv.Parametros.IncluiCouvertConsumacao.ToBool() && !(vlrCons <= 0m && vlrCouv > 0m)), FrmMenuComanda.codigoComanda, vltTotalComanda);
            bsComanda.calcularConsumacaoCouvert(valoresCalculo);
            bool tentarNovamente = false;
            if (valoresCalculo.vlrConsumacaoCadastrado <= 0m && valoresCalculo.vlrCouvertCadastrado > 0m && valoresCalculo.vlrCouvertCalculado <= 0m && pagaCouver)
            {
                valoresCalculo.vlrCouvertCalculado = valoresCalculo.vlrCouvertCadastrado;
            }
            // Sold only when a couvert is due and the comanda pays it. Failures retry on request
            // and are recorded with the calculated value.
            if (valoresCalculo.vlrCouvertCalculado > 0m && pagaCouver)
            {
                do
                {
                    if (!this.IncluiCouvert(ref totalDaComanda, valoresCalculo.vlrCouvertCalculado))
                    {
                        tentarNovamente = GBL.ExibeTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Erro no fechamento da\n Comanda/Mesa: " + PDV.BL.bsPdv.VendaPdv.CodcomandaAtual.ToString() + " ! \n Produto Couvert\n Deseja tentar vender o item novamente ?", false);
                        erroFechComanda = true;
                    }
                    else
                    {
                        erroFechComanda = false;
                        tentarNovamente = false;
                    }
                }
                while (tentarNovamente);
                if (erroFechComanda)
                {
                    DadosComanda dadosComanda = new DadosComanda();
                    dadosComanda.codBarra = PDV.BL.bsPdv.Parametros.CodBarraComplCouvert;
                    dadosComanda.codComanda = PDV.BL.bsPdv.VendaPdv.CodcomandaAtual;
                    dadosComanda.vlrTotal = valoresCalculo.vlrCouvertCalculado.ToDecimal(2);
                    listProdsErrosComanda.Add(dadosComanda);
                }
            }
            return valoresCalculo;
        }

        /// <summary>
        /// Reads the comanda's couvert, consumação, PAGA_COUVERT and open item total and passes
        /// them to the business object's calculation. The result is not read here; errors are
        /// logged as info.
        /// </summary>
        private void calculaCouvertConsumacao(int codComanda)
        {
            try
            {
                string query = "select vlrcouvert, vlrconsumacao, paga_couvert from cmtcomandas where codcomanda = '" + codComanda.ToString() + "'";
                DataTable dataTable = PDV.BL.bsPdv.dbLegacy.GetDataTable(query);
                string query2 = "select sum(vlrtotal) as vlrtotal from cmtcomandavda where codcomanda = '" + codComanda.ToString() + "' and status in(1,3)";
                DataTable dataTable2 = PDV.BL.bsPdv.dbLegacy.GetDataTable(query2);
                // Couvert counts when the comanda row is missing or PAGA_COUVERT is true; a null
                // table gives false.
                bool result = dataTable != null && (dataTable.Rows.Count <= 0 || dataTable.GetRowCell<bool>(0, "paga_couvert"));
                decimal vlrCouver = (dataTable?.Rows.Count > 0 && result) ? dataTable.GetRowCell<decimal>(0, "vlrcouvert") : 0m;
                decimal vlrCons = (dataTable?.Rows.Count > 0) ? dataTable.GetRowCell<decimal>(0, "vlrconsumacao") : 0m;
                decimal vlrTotalComanda = (dataTable2?.Rows.Count > 0) ? dataTable2.GetRowCell<decimal>(0, "vlrtotal") : 0m;
                mdValoresCalculo valoresCalculo = new mdValoresCalculo(PDV.BL.bsPdv.Parametros.UsaConsumacao.ToBool(), (PDV.BL.bsPdv.Parametros.IncluiCouvertConsumacao.ToBool() && !(vlrCouver > 0m && vlrCons <= 0m)), codComanda, vlrTotalComanda);
                this.bsComanda.calcularConsumacaoCouvert(valoresCalculo);
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("Erro ao consultar valores da cmtcomanda excecao: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets up a consumação line of quantity 1 at the given value and sells it. On success the
        /// total grows by that value and VlrProduto is reset. Usa_comissao stays false on return.
        /// </summary>
        public bool IncluiConsumacao(ref decimal TotalDaComanda, decimal vlrConsumacao)
        {
            PDV.BL.bsPdv.VendaPdv.Usa_comissao = false;
            PDV.BL.bsPdv.VendaPdv.CodBarra = PDV.BL.bsPdv.Parametros.CodBarraComplConsumacao;
            PDV.BL.bsPdv.VendaPdv.CodObs = "";
            PDV.BL.bsPdv.VendaPdv.Qtde = 1m;
            PDV.BL.bsPdv.VendaPdv.IdVdaComb = 0;
            PDV.BL.bsPdv.VendaPdv.VlrProduto = vlrConsumacao;
            PDV.BL.bsPdv.VendaPdv.VendePeloTotal = false;
            PDV.BL.bsPdv.VendaPdv.ProdMontado = false;
            PDV.BL.bsPdv.VendaPdv.ProdImportado = true;
            PDV.BL.bsPdv.VendaPdv.QtdeInfo = true;
            if (PDV.BL.bsPdv.VendaPdv.VendeProdutoPDV(false, true, false, -1))
            {
                TotalDaComanda += vlrConsumacao;
                PDV.BL.bsPdv.VendaPdv.VlrProduto = 0m;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as IncluiConsumacao for the couvert barcode, except that commission is switched
        /// back on after a successful sale.
        /// </summary>
        public bool IncluiCouvert(ref decimal TotalDaComanda, decimal vlrCouvert)
        {
            PDV.BL.bsPdv.VendaPdv.Usa_comissao = false;
            PDV.BL.bsPdv.VendaPdv.CodBarra = PDV.BL.bsPdv.Parametros.CodBarraComplCouvert;
            PDV.BL.bsPdv.VendaPdv.CodObs = "";
            PDV.BL.bsPdv.VendaPdv.Qtde = 1m;
            PDV.BL.bsPdv.VendaPdv.IdVdaComb = 0;
            PDV.BL.bsPdv.VendaPdv.VlrProduto = vlrCouvert;
            PDV.BL.bsPdv.VendaPdv.VendePeloTotal = false;
            PDV.BL.bsPdv.VendaPdv.ProdMontado = false;
            PDV.BL.bsPdv.VendaPdv.ProdImportado = true;
            PDV.BL.bsPdv.VendaPdv.QtdeInfo = true;
            if (PDV.BL.bsPdv.VendaPdv.VendeProdutoPDV(false, true, false, -1))
            {
                TotalDaComanda += vlrCouvert;
                PDV.BL.bsPdv.VendaPdv.VlrProduto = 0m;
                PDV.BL.bsPdv.VendaPdv.Usa_comissao = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes with status 2 through EncerrarComanda. When BloqueiaMesaFechar is set and the
        /// connection is up, it also disables the comanda. Code 0 does nothing, and errors are
        /// shown.
        /// </summary>
        public static void FecharComanda(int codComanda, int numPessoas)
        {
            try
            {
                if (codComanda != 0)
                {
                    FrmMenuComanda.EncerrarComanda(codComanda, "2", false, numPessoas);
                    if (PDV.BL.bsPdv.Pdv.BloqueiaMesaFechar && PDV.BL.bsPdv.dbLegacy.IsConnected())
                    {
                        PDV.BL.bsPdv.dbLegacyComanda.ToModify("UPDATE CMTCOMANDAS SET HABILITADO = 'N' WHERE CODCOMANDA = " + codComanda.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    "Erro ao fechar a " + FrmMenuComanda.nome + " " + codComanda.ToString() + "."
                });
                PDV.BL.bsPdv.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Inserts one partial payment with ID max(id) + 1 and returns true only when exactly one
        /// row was written. No connection, or an exception, shows a message and returns false.
        /// </summary>
        public static bool GravaPagamentoParcial(PDV.BL.Classes.FormaPgtoParcialMesa formaPagtoParcial)
        {
            try
            {
                if (FNC.TentarConectarDbLegacy(true))
                {
                    DataSet dataSet = PDV.BL.bsPdv.dbLegacy.GetDataSet("select max(id) as ID from CMTCOMANDAVDA_FORMAPGTO_PARCIAL");
                    int novoId = dataSet.GetCell<int>(0) + 1;
                    string query = "insert into CMTCOMANDAVDA_FORMAPGTO_PARCIAL  (ID, CODCOMANDA, CODPDV, CODFORMAPGTO, DESCRICAO, CODCOND, CODADMINISTRADORA, VLRFORMAPGTO, DATA, HORA, STATUS) values(" + novoId.ToString() + ", " + formaPagtoParcial.CodComanda.ToString() + ", '" + formaPagtoParcial.CodPdv.ToString() + "', " + formaPagtoParcial.CodFormaPgto.ToString() + ", '" + FrmMenuComanda.EscaparTextoSql(formaPagtoParcial.Descricao) + "', '" + formaPagtoParcial.CodCond.ToString() + "', " + formaPagtoParcial.CodAdministradora.ToString() + ", " + formaPagtoParcial.VlrFormapgto.ToDecimalFormat(2).Replace(",", ".") + ", " + PDV.BL.bsPdv.dbLegacy.GetStrDbValue(System.Data.DbType.DateTime, formaPagtoParcial.Data) + ", '" + formaPagtoParcial.Hora.TimeOfDay.ToString() + "', '" + formaPagtoParcial.Status.ToString() + "' )";
                    return PDV.BL.bsPdv.dbLegacy.ExecuteNonQuery(query) == 1;
                }
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    "Erro ao gravar pagamento parcial.\n Falha na conexão com o servidor!"
                });
                return false;
            }
            catch (Exception ex)
            {
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>
                {
                    "Erro ao gravar pagamento parcial."
                });
                PDV.BL.bsPdv.GravarErroExibirTela(ex);
                return false;
            }
        }

        /// <summary>
        /// Shared message for an unreachable comanda server, worded with the plural label.
        /// </summary>
        public static void ExibirErroServComanda()
        {
            GBL.ExibirTelaMsg("Erro", new List<string>
            {
                "Não foi possível conectar-se ao servidor de " + FrmMenuComanda.nomePlural + "!"
            });
        }

        /// <summary>
        /// Every key release resets the idle counter and goes through the global key handler before
        /// normal processing.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        /// <summary>
        /// Same treatment for key presses.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        private void FrmMenuComanda_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Hands the reduced keyboard back to the sale prompt for this PDV code and lets
        /// GBL.ClosingTela restore TelaOwnerFocus.
        /// </summary>
        private void FrmMenuComanda_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                PDV.BL.bsPdv.TECBLO.IniciarVenda(PDV.BL.bsPdv.Pdv.CodPdv.Trim());
            }
            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        /// <summary>
        /// Options are built on first render, then focus goes to the display and the print types
        /// are loaded.
        /// </summary>
        private void FrmMenuComanda_ContentRendered(object sender, EventArgs e)
        {
            this.CarregaOpcoes();
            this.ucDisplayOperador.Focus();
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                PDV.BL.bsPdv.TECBLO.LimparLinha(1);
                PDV.BL.bsPdv.TECBLO.ExibirTexto("Menu de " + FrmMenuComanda.nome, "Escolha a opção: ");
            }
            this.CarregarTipoImpressao();
        }

        /// <summary>
        /// Enter with empty input moves to the grid; otherwise the typed number runs that option.
        /// Esc closes the menu when the operator may leave or gets permission. Tab moves to the
        /// grid. Every key is marked handled at the end.
        /// </summary>
        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.ExibirDigito(this.ucDisplayOperador, e, true, DigitosMenu.MenuComanda);
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEnter.Value))
            {
                if (this.ucDisplayOperador.txtDisplayInput.Text.Length == 0)
                {
                    this.FocaGrid();
                    e.Handled = true;
                }
                else
                {
                    // The typed text is converted and passed to SelecionaOpção, whose range check
                    // rejects anything outside the option ids.
                    int opcao = this.ucDisplayOperador.txtDisplayInput.Text.ToInt32();
                    this.SelecionaOpção(opcao);
                    this.ucDisplayOperador.txtDisplayInput.Text = "";
                }
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEsc.Value))
            {
                // Leaving directly is recorded as an operator action; otherwise a permission
                // screen decides.
                if (PDV.BL.bsPdv.OperadorCaixa.PermiteSairMesa.ToBool())
                {
                    GBL.FrmPermOperadorREF.GravarAcaoOperador(TipoAcaoOperador.Saida_mesa, PDV.BL.bsPdv.OperadorCaixa.IdOperador);
                    base.DialogResult = new bool?(false);
                }
                else if (PDV.BL.bsPdv.ExibirTelaPermissaoOperador("Fechar menu de " + FrmMenuComanda.nome, TipoAcessoOperador.permite_sair_mesa, true, false))
                {
                    base.DialogResult = new bool?(false);
                }
            }
            else if (e.Key == Key.Tab)
            {
                this.FocaGrid();
                e.Handled = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Enter runs the selected row's option, and a null selection does nothing. Tab and Esc
        /// return to the display.
        /// </summary>
        private void dtgOpcoes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEnter.Value))
            {
                Opcoes opcoes = this.dtgOpcoes.SelectedItem as Opcoes;
                if (opcoes != null) this.SelecionaOpção(opcoes.id);
                e.Handled = true;
                return;
            }
            if (e.Key == Key.Tab)
            {
                this.SaiGrid();
                e.Handled = true;
                return;
            }
            if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEsc.Value))
            {
                this.SaiGrid();
                e.Handled = true;
            }
        }

        /// <summary>
        /// SelectedIndex indexes _opcoes directly, which matches only because the grid is bound to
        /// that list in order. Any selection clears the typed digits.
        /// </summary>
        private void dtgOpcoes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido && this.dtgOpcoes.SelectedIndex >= 0)
            {
                PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                PDV.BL.bsPdv.TECBLO.ExibirTexto(this._opcoes[this.dtgOpcoes.SelectedIndex].id.ToString() + " " + this._opcoes[this.dtgOpcoes.SelectedIndex].descricao);
            }
            this.ucDisplayOperador.txtDisplayInput.Text = "";
        }

        private void txtDisplayInput_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Remembers the previous owner and makes this window GBL.TelaOwner until closing restores
        /// it.
        /// </summary>
        private void FrmMenuComandaMesa_Loaded(object sender, RoutedEventArgs e)
        {
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmMenuComandaMesa;
            GBL.CarregaBarraInfo(this.grdBarraInfo);
        }

        /// <summary>
        /// Clicking the display clears the grid selection and keeps focus on the display.
        /// </summary>
        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            this.dtgOpcoes.SelectedIndex = -1;
            this.ucDisplayOperador.Focus();
        }

        /// <summary>
        /// Digits typed on the grid move to the display with the caret at the end. A '-' that
        /// passes IsNumber, and any other text, are swallowed.
        /// </summary>
        private void dtgOpcoes_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Text.IsNumber())
            {
                if (e.Text.Equals("-"))
                {
                    e.Handled = true;
                    return;
                }
                this.dtgOpcoes.SelectedIndex = -1;
                this.ucDisplayOperador.txtDisplayInput.Text += e.Text;
                this.ucDisplayOperador.Focus();
                this.ucDisplayOperador.txtDisplayInput.SelectionStart = this.ucDisplayOperador.txtDisplayInput.Text.Length;
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Mouse movement over the window also resets the idle counter.
        /// </summary>
        private void FrmMenuComandaMesa_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
    }
}
