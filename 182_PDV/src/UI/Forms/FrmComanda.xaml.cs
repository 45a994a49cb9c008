/*
 * Runs the tab (comanda) sale window. It loads a tab's stored main and auxiliary rows and lets the
 * operator sell items by barcode, product search, package or assembly, and it also handles item
 * observations, cancellations, discounts, couvert and consumption. Each loaded or sold row whose
 * product is found lives in two static lists on FrmMenuComanda: ListaVirtualComanda holds
 * DadosComanda records with database IDs and ListaComanda holds Produto entries. Both lists must
 * keep the same length and order, because cancellation, observation, display and printing read
 * them by the same index. Keys reach ComandosTela through txtDisplayInput_KeyDown, which stores
 * them in keyEventArgs, and EnterBarra sells through VendeItemListaComanda, which writes each row
 * with FrmMenuComanda.GravarComanda before adding it to both lists. AtualizaListComanda rebuilds
 * the list and totals after each change, and closing sends the positions in IdsImpRemota and the
 * rows cancelled in this window to remote printing.
 */
using Draberix.Framework.Core;
using Draberix.Solus.Comanda.BLL;
using Draberix.Solus.Comanda.ML;
using Draberix.Solus.GB;
using LayoutImpressao;
using PDV.BL;
using PDV.BL.Classes;
using PDV.UI.Forms.ModeloVisual;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WinFormsKey = Draberix.Framework.Windows.Enumerates.WinFormsKey;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interação lógica para FrmComanda.xaml
    /// </summary>
    public partial class FrmComanda : Window
    {

        #region Construtor
        public FrmComanda()
        {
            // Inicializacao builds the XAML controls, so it must run before any control is touched
            // below.
            Inicializacao();
            // The couvert and consumption controls start collapsed. Only
            // exibirInfoCouvertConsumacao makes them visible again, and it does so only for a
            // label with text or a value above zero.
            txtTotalConsumacao.Visibility = Visibility.Collapsed;
            txtTotalCouvert.Visibility = Visibility.Collapsed;
            lblConsumacao.Visibility = Visibility.Collapsed;
            lblCouvert.Visibility = Visibility.Collapsed;
            chkCouvert.Visibility = Visibility.Collapsed;
        }

        #endregion Construtor

        #region Propriedades
        /// <summary>
        /// Holds the value of GBL.TelaOwner that frmComanda_Loaded replaces with this window.
        /// Closing hands it to GBL.ClosingTela and, after remote printing, writes it back to
        /// GBL.TelaOwner.
        /// </summary>
        public Window TelaOwnerFocus;

        /// <summary>
        /// Raw text of the operator display, read straight from its input box with no parsing.
        /// </summary>
        public string Valor
        {
            get { return ucDisplayOperador.txtDisplayInput.Text; }
        }


        /// <summary>
        /// Tab number used as the key in every SQL statement here and in each
        /// FrmMenuComanda.GravarComanda call. It stays 0 until the caller sets it before showing
        /// the window.
        /// </summary>
        public int CodComanda
        {
            get { return _codComanda; }
            set { _codComanda = value; }
        }
        int _codComanda = 0;



        /// <summary>
        /// Read and written only by PermiteExibirMenu. DateTime.MinValue means no input time has
        /// been recorded yet.
        /// </summary>
        private DateTime lastUserInput = DateTime.MinValue;
        /// <summary>
        /// Product lookup over the local database, shared by every sale and load. EnterBarra and
        /// CarregaItens reset its quantity and flags before each TentaBuscar call because the
        /// object keeps them between calls.
        /// </summary>
        private BsBuscaProd bsBusca = new BsBuscaProd(bsPdv.dbLocal);

        /// <summary>
        /// When above zero, the header shows the table and tab numbers separately, and the remote
        /// sale print is addressed to the table instead of the tab.
        /// </summary>
        public int CodMesa
        {
            get { return _codMesa; }
            set { _codMesa = value; }
        }
        private int _codMesa = 0;
        /// <summary>
        /// Stored main rows of the tab, loaded on open and extended by VendeItemListaComanda.
        /// AutorizaCancelamentoDoItem reads it by the same index as ListaComanda, so main rows must
        /// come before auxiliary rows in that list.
        /// </summary>
        public DataTable ItensComanda
        {
            get { return _itensComanda; }
            set { _itensComanda = value; }
        }

        private DataTable _itensComanda = null;

        /// <summary>
        /// Stored auxiliary rows, loaded in the second CarregaItens pass after the main rows.
        /// </summary>
        public DataTable ItensComandaAux
        {
            get { return _itensComandaAux; }
            set { _itensComandaAux = value; }
        }

        private DataTable _itensComandaAux = null;

        /// <summary>
        /// Business object used for the category/event limit in verificaLimiteComanda and for the
        /// couvert and consumption calculation.
        /// </summary>
        ComandaBO bsComanda = new ComandaBO(bsPdv.dbLegacyComanda, bsPdv.par);

        /// <summary>
        /// Set once a manager releases the limit. It stays true for the rest of this window, so
        /// later items skip the limit check.
        /// </summary>
        bool limiteLiberado = false;

        /// <summary>
        /// Rebuilt from zero on every AtualizaListComanda through TotalPagarAdd. It sums active
        /// non-auxiliary rows, each rounded to two decimals.
        /// </summary>
        decimal ValorTotalComanda = 0;
        /// <summary>
        /// Sum of active auxiliary rows, each rounded to two decimals. It is shown apart from the
        /// item total.
        /// </summary>
        decimal ValorTotalAuxiliar = 0;
        /// <summary>
        /// Same rows as ValorTotalComanda, but unrounded and without the couvert and consumption
        /// complement barcodes. It is the base passed to the couvert/consumption calculation.
        /// </summary>
        decimal ValorTotalComandaCouvCons = 0;

        /// <summary>
        /// Last discount value written by DescontoComanda or PreDescontoComanda.
        /// verificaLimiteComanda subtracts it from the running total.
        /// </summary>
        decimal ValorTotalDesconto = 0;

        /// <summary>
        /// Mirrors the paga-couvert value last used by calculaCouvertConsumacao.
        /// chkCouvert_Unchecked asks for manager permission only while it is true.
        /// </summary>
        public bool pagCouvert = true;
        /// <summary>
        /// Vendor chosen in PedeVendedorComanda. When SolicitaVendedor is set, a null value here
        /// makes VendeItemListaComanda ask for a vendor before the first sale.
        /// </summary>
        public CadVendedor Vendedor
        {
            get { return _vendedor; }
            set { _vendedor = value; }
        }
        private CadVendedor _vendedor;

        /// <summary>
        /// Legacy vendor record looked up from Vendedor.IdVendedor. Its code and name are stamped
        /// on each sold product and on the cancellation print, and it stays null until a vendor is
        /// chosen.
        /// </summary>
        private FrmMenuComanda.VendedorLegacy _vendedorLegacy;

        /// <summary>
        /// Count of ListaComanda after loading. On closing, only positions below it can produce
        /// cancellation prints, so rows added and cancelled in this window are never sent as
        /// cancellations.
        /// </summary>
        public int IndiceListaOnLoad
        {
            get { return _indiceOnLoad; }
            set { _indiceOnLoad = value; }
        }
        private int _indiceOnLoad = 0;

        /// <summary>
        /// Positions in ListaComanda to send to remote printing on close. Every insert goes through
        /// AdicionaIdsImpRemota so the positions keep pointing at the same products, and a
        /// confirmed reprint fills it with every active position.
        /// </summary>
        public List<int> IdsImpRemota = new List<int>();

        /// <summary>
        /// Scratch record rebuilt for each sold or loaded row before it is added to
        /// ListaVirtualComanda.
        /// </summary>
        private DadosComanda dadosCmd;
        /// <summary>
        /// Last WinForms key event stored by PermiteComandoTecla. AdicionarKey converts it to a WPF
        /// key on the following KeyPress.
        /// </summary>
        private System.Windows.Forms.KeyEventArgs teclaPress;
        /// <summary>
        /// Set after a confirmed reprint. Closing uses it to label the print as a reprint and then
        /// clears it.
        /// </summary>
        private bool _reimpressao = false;


        /// <summary>
        /// Assembly number stamped on every component of the assembly being sold. MontaItem sets it
        /// from NextIdMontagem, and VendeEmbalagemComanda reuses it for package components.
        /// </summary>
        public int IdMontagem
        {
            get { return _idMontagem; }
            set { _idMontagem = value; }
        }

        private int _idMontagem = 0;
        /// <summary>
        /// Running id for package component rows. It continues from the last used id so each
        /// package and each inner package gets its own number.
        /// </summary>
        int idEmbalagem = 1;    
        /// <summary>
        /// Set after a package's inactive-item check succeeds, so nested EnterBarra calls for inner
        /// packages skip the check. Every input path resets it after EnterBarra returns.
        /// </summary>
        bool verificouEmb = false;

        /// <summary>
        /// True while the product being sold is auxiliary. It is mirrored into
        /// FrmMenuComanda.Auxiliar, cleared on every exit of EnterBarra, and blocks the discount
        /// keys while set.
        /// </summary>
        private bool Auxiliar = false;
        /// <summary>
        /// Set in AutorizaCancelamentoDoItem when the operator agrees to lose the auxiliary items.
        /// CancelaEmbalagem then cancels every active auxiliary row and clears it.
        /// </summary>
        public bool cancelaAuxiliarEmbalagem = false;
        /// <summary>
        /// Becomes true at the end of frmComanda_Loaded. Enter, Escape, R and scanner input are
        /// ignored until then, so no sale can start before the stored rows are loaded.
        /// </summary>
        private bool inicializou = false;
        /// <summary>
        /// Insertion point for new main items. After loading it equals the number of main rows, so
        /// a new main item is placed before the auxiliary rows, and each insert moves it up by one.
        /// </summary>
        public int indiceProdAux = 0;
        /// <summary>
        /// Set after both load passes. Before that, VendeItemListaComanda appends instead of
        /// inserting at indiceProdAux.
        /// </summary>
        public bool carregouItens = false;
        /// <summary>
        /// Active auxiliary rows from the last refresh. Its count tells the auxiliary-without-main
        /// prompts how many rows to cancel.
        /// </summary>
        public List<ModeloProdutoVenda> itemSourceAuxiliar = new List<ModeloProdutoVenda>();
        /// <summary>
        /// Set when the refresh prompt has already cancelled the auxiliary rows, so Escape does not
        /// ask again.
        /// </summary>
        public bool itensAuxCancelados = false;
        /// <summary>
        /// Parent package group. CancelaEmbalagem cancels every row with the same IdEmbalagemPai,
        /// so all components of one top-level package, inner ones included, share this value.
        /// </summary>
        public int idEmbPai = 0;

        /// <summary>
        /// Last WPF key event, stored by txtDisplayInput_KeyDown. ComandosTela and ExibirDigito
        /// read it, so it must be stored before either runs.
        /// </summary>
        KeyEventArgs keyEventArgs;  
        /// <summary>
        /// True when the vendor dialog closed without a vendor, false once one is chosen.
        /// </summary>
        public bool Sair { get; set; }
        #endregion Propriedades
        
        #region Metodos
        /// <summary>
        /// Publishes this window in GBL.FrmComandaREF and its top-line setter in
        /// FNC.SetaFrmComandaDisplayTL_UI so other code can reach it. It also wires the WinForms
        /// barcode box inside the display control, which is why the handler types come from
        /// System.Windows.Forms.
        /// </summary>
        public void Inicializacao()
        {
            #region Inicialização das Variaveis
            GBL.FrmComandaREF = this;
            #endregion Inicialização das Variaveis

            Inicializar();

            //Atalho para comanda
            ucDisplayOperador.DInputMode = Helpers.Enumerates.DisplayInputMode.CodBarra;
            // KeyDown stores the key in teclaPress, and KeyPress then replays it as a WPF event.
            // KeyPress depends on KeyDown having run first for the same key.
            ucDisplayOperador.txtDisplayInputBarra.KeyDown += new System.Windows.Forms.KeyEventHandler(txtDisplayInputBarra_KeyDown);
            ucDisplayOperador.txtDisplayInputBarra.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtDisplayInputBarra_KeyPress);
            // Caps typed or scanned input at 20 characters, which ExibirDigito also checks
            // against.
            ucDisplayOperador.MaxLength = 20;

            FNC.SetaFrmComandaDisplayTL_UI = SetaDisplayTL_UI;
        }

        /// <summary>
        /// Keeps the queued print indices pointing at the same products when a row is inserted at
        /// position id. Every entry at or above id moves up by one, and id itself is then added.
        /// Example: [2, 3, 5] with id 3 becomes [2, 4, 6, 3]. On an append, id equals the last
        /// index, no entry is at or above it, and id is only added.
        /// </summary>
        private void AdicionaIdsImpRemota(int id)
        {
            for (int x = 0; x < IdsImpRemota.Count; ++x)
            {
                if (IdsImpRemota[x] >= id)
                {
                    for (int y = x; y < IdsImpRemota.Count; ++y)
                    {
                        if (IdsImpRemota[y] >= id)
                            IdsImpRemota[y]++;
                    }
                    break;
                }
            }

            IdsImpRemota.Add(id);
        }

        /// <summary>
        /// InitializeComponent must run before the list and labels are reset. A vendor is asked up
        /// front only when both the vendor parameter and the table password option are on;
        /// otherwise it is asked at the first sale.
        /// </summary>
        private void Inicializar()
        {
            InitializeComponent();
            lstVenda.ItemsSource = null;
            lstVenda.Items.Clear();

            txtTotalItensAux.Visibility = Visibility.Collapsed;
            lblTotalItensAux.Visibility = Visibility.Collapsed;

            if (bsPdv.Parametros.SolicitaVendedor && bsPdv.Pdv.MesaPedeSenhaVendedor)
            {
                PedeVendedorComanda();
            }
        }

        /// <summary>
        /// Opens the assembly dialog and sells each chosen component through EnterBarra under one
        /// new assembly number. An auxiliary component rejects the whole assembly unless the tab
        /// already has an item that generates auxiliaries.
        /// </summary>
        private void MontaItem(bool aux)
        {
            bool montagemOk = true;
            FrmMontagemItem telaMontagem = new FrmMontagemItem(true);

            var owner = GBL.GetOwnerWindow();
            if (owner != null)
                telaMontagem.Owner = owner;
            if (telaMontagem.ShowDialog() == true)
            {
                GBL.listaModeloProdMontagem = telaMontagem.ListaModeloProdutoVenda;

                // The check runs over every component before anything is sold, so a rejected
                // assembly leaves no rows behind.
                for(int x = 0; x < GBL.listaModeloProdMontagem.Count; ++x)
                {
                    if (GBL.listaModeloProdMontagem[x].Auxiliar)
                    {
                        if (!FrmMenuComanda.CmdPossuiProdGeraAux(CodComanda))
                        {
                            bsPdv.ExibirTelaMsg(new List<string>() { "Erro na montagem de item.", FrmMenuComanda.nome + " de venda não possui item gerador de auxiiar." });
                            montagemOk = false;
                            break;
                        }
                    }
                }

                if(montagemOk)
                { 
                    // One above the last assembly number in the list, for example 4 when the last
                    // assembled row has CodMontagem 3.
                    IdMontagem = NextIdMontagem();

                    int qtdItens = 0;
                    foreach(ModeloProdutoVenda prodVenda in GBL.listaModeloProdMontagem)
                    {
                        ++qtdItens;
                        // idxProd starts as the position an append would take. If EnterBarra moved
                        // indiceProdAux, the item was inserted at the old insertion point, and
                        // idxProd is switched to that position so the observation lands on the
                        // right row.
                        int idxProd = FrmMenuComanda.ListaComanda.Count;
                        int idxAux = indiceProdAux;
                        // Each component is sold as assembled, so VendeItemListaComanda stamps
                        // IdMontagem on it, with the component's own quantity and subtotal as
                        // price.
                        if (!EnterBarra(prodVenda.CodBarra, prodVenda.Quantidade, prodVenda.ValorSubTotal.ToDecimal(), true, IdMontagem, Auxiliar, false))
                        {
                            bsPdv.ExibirTelaMsg(new List<string>() { "Erro ao vender um item da montagem." + Environment.NewLine + " Todos os itens da montagem serão cancelados."});

                            // On failure, if the last row belongs to this assembly,
                            // CancelaMontagem cancels every row with that number. In each case the
                            // list is refreshed and the remaining components are skipped.
                            if (FrmMenuComanda.ListaComanda.Count > 0)
                            {
                                if (FrmMenuComanda.ListaComanda[FrmMenuComanda.ListaComanda.Count - 1].IdMontagem == IdMontagem)
                                {
                                    CancelaMontagem(FrmMenuComanda.ListaComanda.Count - 1, "Erro montagem");
                                    AtualizaListComanda(true);
                                    break;
                                }
                                else
                                {
                                    AtualizaListComanda(true);
                                    break;
                                }
                            }
                            AtualizaListComanda(true);
                            break;
                        }

                        if (indiceProdAux != idxAux)
                            idxProd = idxAux;
                        if (idxProd < FrmMenuComanda.ListaComanda.Count)
                            FrmMenuComanda.ListaComanda[idxProd].ObsItemVenda = prodVenda.Observacao;

                        // The list is refreshed once after the last component, in addition to the
                        // refreshes EnterBarra already does.
                        if (qtdItens == GBL.listaModeloProdMontagem.Count)
                        {
                            AtualizaListComanda(true);
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Takes the CodMontagem of the last assembled row in list order, not the largest one, and
        /// adds one. With rows carrying 5 and then 2 the result is 3, and with no assembled rows it
        /// is 1.
        /// </summary>
        private int NextIdMontagem()
        {
            int id = 0;
            if (FrmMenuComanda.ListaComanda.Count > 0)
            {
                Produto ccpAux = FrmMenuComanda.ListaComanda.LastOrDefault(p => p.Prod.CodMontagem > 0);

                if (!ccpAux.IsNull())
                {
                    id = ccpAux.Prod.CodMontagem;
                }
            }
            return id + 1;
        }

        /// <summary>
        /// Turns a virtual-key code into the WPF Key name, for example 0x70 into "F1".
        /// frmComanda_Loaded uses it to label the shortcut keys.
        /// </summary>
        public string ConverteTeclas(int Tecla)
        {
            return KeyInterop.KeyFromVirtualKey(Tecla).ToString();
        }

        /// <summary>
        /// Parses input of the form "prefix:qty*barcode,obs,obs" and sells the product, its package
        /// components or its auxiliary item. For "3*789,12,15" the quantity is "3", the barcode
        /// "789" and the observation codes 12 and 15. It returns true only when a sale was written.
        /// </summary>
        public bool EnterBarra(string aCodBarra, decimal aQtde, decimal aVlrProduto, bool ProdMontado, int IdMontagem, bool auxiliar
                               ,bool embInterna)
        {
            string msgEmbalagem = "";
            bool embalagemInativa = false;

            // An empty input returns false without changing any flag.
            if (aCodBarra != "")
            {
                string xCodBarra = "";
                string xMultiObs = "";
                string quantidade = "";
                string observacao = "";

                // Everything up to and including the first colon is dropped, so "A:2*789" becomes
                // "2*789".
                if (aCodBarra.IndexOf(":") != -1)
                {
                    aCodBarra = aCodBarra.Substring(aCodBarra.IndexOf(":") + 1, aCodBarra.Length - aCodBarra.IndexOf(":") - 1);
                }

                // Text before the first asterisk is the typed quantity and the rest is the
                // barcode.
                if (aCodBarra.IndexOf("*") != -1)
                {
                    quantidade = aCodBarra.Substring(0, aCodBarra.IndexOf("*"));
                    xCodBarra = aCodBarra.Substring(aCodBarra.IndexOf("*") + 1, aCodBarra.Length - aCodBarra.IndexOf("*") - 1);
                }
                else
                {
                    xCodBarra = aCodBarra;
                }

                // Text after the first comma is the list of observation codes, and the barcode
                // keeps only the part before it.
                if (xCodBarra.IndexOf(",") != -1)
                {
                    observacao = xCodBarra.Substring(xCodBarra.IndexOf(",") + 1,
                                                              xCodBarra.Length - xCodBarra.IndexOf(",") - 1);
                    xCodBarra = xCodBarra.Substring(0, xCodBarra.IndexOf(","));
                }
               
                //Para o XMulti
                xMultiObs = "";
                // Each code but the last is consumed here, and the last one is handled below.
                // Descriptions found in CDOBSERVACAOPROD are joined with a leading '/', so codes
                // 12 and 15 give "/desc12/desc15", and an unknown code adds nothing.
                while (observacao.IndexOf(",") != -1)
                {
                    string codObsTemp = observacao.Substring(0, observacao.IndexOf(","));

                    observacao = observacao.Substring(observacao.IndexOf(",") + 1,
                                                              observacao.Length - observacao.IndexOf(",") - 1);

                    DataSet xObs = bsPdv.dbLegacy.GetDataSet(" SELECT DESCRICAO  " + 
                                                             " FROM CDOBSERVACAOPROD  " +
                                                             " WHERE CODOBSPROD = " + codObsTemp.Trim().ToInt32());
                    if (xObs.Tables[0].Rows.Count > 0) 
                        xMultiObs += '/' + xObs.GetCell<string>(0);
                }
                
                //Para o XMulti
                if (observacao.Trim() != "")
                {
                    DataSet xObs = bsPdv.dbLegacy.GetDataSet(" SELECT DESCRICAO  " + 
                                                             " FROM CDOBSERVACAOPROD  " + 
                                                             " WHERE CODOBSPROD = " + observacao.Trim().ToInt32());
                    if (xObs.Tables[0].Rows.Count > 0) xMultiObs += '/' + xObs.GetCell<string>(0);
                }

                Produto prod = new Produto();
                try
                {
                    // An explicit aQtde wins over the typed quantity and is written back into
                    // quantidade. Otherwise the typed quantity is used, or 1 when it is zero or
                    // missing, and a conversion error sets the search quantity to 0.
                    if (aQtde != 0)
                    {
                        bsBusca.QtdeVendaBusca = aQtde;
                        quantidade = aQtde.AsString();
                    }
                    else
                    {
                        bsBusca.QtdeVendaBusca = quantidade.ToDecimal() == 0 ? 1 : quantidade.ToDecimal();
                    }
                }
                catch
                {
                    bsBusca.QtdeVendaBusca = 0;
                }
                // QtdeVenda keeps the typed quantity, which is 0 when none was typed.
                // VendeItemListaComanda later turns a zero into 1 or into the passed quantity.
                prod.produto.QtdeVenda = quantidade.ToDecimal();
                // The lookup flags are reset before every search because bsBusca is shared with
                // earlier calls.
                bsBusca.PdvOnline = false;
                bsBusca.QtdeDigitoBalanca = bsPdv.Parametros.NumDigitoBalanca;
                bsBusca.PermiteInativo = false;
                bsBusca.UltimaMensagem = "";

                if (bsBusca.TentaBuscar(xCodBarra, ref prod.produto, false))
                {
                    // An auxiliary product can only be sold when the tab already holds an item
                    // that generates auxiliaries. The flag is mirrored on FrmMenuComanda so shared
                    // code sees it during the sale.
                    if (prod.produto.ProdAuxiliar)
                    {
                        Auxiliar = true;
                        FrmMenuComanda.Auxiliar = true;

                        if (!FrmMenuComanda.CmdPossuiProdGeraAux(CodComanda))
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>
                                { $"{FrmMenuComanda.nome} de venda não possui item principal!"  + Environment.NewLine + "Favor Verificar!"});

                            Auxiliar = false;
                            FrmMenuComanda.Auxiliar = false;
                            return false;
                        }
                    }
                    else
                    {
                        Auxiliar = false;
                        FrmMenuComanda.Auxiliar = false;
                    }

                    // A package is not sold itself. Its components are read from
                    // cad_produto_embalagem and each one is sold as its own row.
                    if (prod.produto.Embalagem)
                    {
                        // Se já existe embalagem na lista, incrementa o id, a não ser que seja uma embalagem interna
                        if (FrmMenuComanda.ListaVirtualComanda.FindLast(i => i.idEmbalagem > 0) != null)
                        {
                            // An inner package keeps the parent group of the outer one, while a
                            // new top-level package takes the next group. idEmbalagem always
                            // continues from the last package id in the list, for example 3 after
                            // a last id of 2.
                            idEmbPai = embInterna ? idEmbPai : idEmbPai + 1;
                            idEmbalagem = FrmMenuComanda.ListaVirtualComanda.FindLast(i => i.idEmbalagem > 0).idEmbalagem + 1;
                        }
                        else
                        {
                            // The first package in the list starts group 1, and idEmbalagem keeps
                            // its current value, which is 1 on a new window.
                            idEmbPai = 1;
                        }

                        // Não permite fracionar a embalagem
                        decimal sobra = prod.produto.QtdeVenda - BsConversao.ConverteValor(prod.produto.QtdeVenda, 0, EnmIAT_SYS.Trunca);

                        if (sobra == 0)
                        {
                            // A read error is logged and shown. The empty table then leads to the
                            // "no items" message below.
                            string sql = "select COD_BARRA_ITEM, QTDE " +
                                         "FROM cad_produto_embalagem WHERE ID_PRODUTO =" + prod.produto.IdProduto;

                            DataTable dataEmb = new DataTable();
                            try
                            {
                                dataEmb = bsPdv.dbLocal.GetDataTable(sql);
                            }
                            catch(Exception ex)
                            {
                                bsPdv.GravarErroExibirTela(ex);
                            }


                            if ( dataEmb != null && dataEmb.Rows.Count > 0)
                            {
                                // The inactive-component check runs once per top-level input.
                                // Inner packages reached through VendeEmbalagemComanda skip it
                                // because verificouEmb is already true.
                                if (!verificouEmb)
                                    embalagemInativa = FNC.VerificaProdInativoEmbalagem(dataEmb, prod.produto.CodBarra, out msgEmbalagem, false);


                                if (!embalagemInativa)
                                {
                                    verificouEmb = true;
                                    // Components are sold one by one. The first failure returns
                                    // false and leaves the components sold before it in place.
                                    foreach (DataRow dataItem in dataEmb.Rows)
                                    {
                                        if (!VendeEmbalagemComanda(dataItem, prod, ProdMontado, xMultiObs, xCodBarra))
                                        {                                        
                                            return false;
                                        }
                                    }

                                    Auxiliar = false;
                                    FrmMenuComanda.Auxiliar = false;                                  

                                    // VendeEmbalagemComanda refreshes the list after each
                                    // component, so no extra refresh is needed here.
                                    return true;
                                }

                                bsPdv.ExibirTelaMsg(new List<string>() { msgEmbalagem + "\nItem da embalagem não encontrado." });

                                Auxiliar = false;
                                FrmMenuComanda.Auxiliar = false;
                                return false;
                            }
                            else
                            {
                                // On the reduced keypad the sale display is restarted before the
                                // message is shown.
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                }
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>(){"Embalagem não possui itens!"});
                            }
                        }
                        else
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                            }
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>(){"Não é possível fracionar uma embalagem!"});
                        }                        
                    }
                    else
                    {
                        // A plain product is sold as one or more rows, and the list is refreshed
                        // with vendeItem true so no auxiliary prompt is raised mid-sale.
                        if (VendeItemListaComanda(prod, xCodBarra, aVlrProduto, ProdMontado, IdMontagem, xMultiObs, quantidade))
                        {
                            AtualizaListComanda(true);
                            Auxiliar = false;
                            FrmMenuComanda.Auxiliar = false;
                            return true;
                        }
                    }
                }
                else
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                    bsPdv.ExibirTelaMsg(new List<string>(){(xCodBarra == null ? "null" : xCodBarra),bsBusca.UltimaMensagem });
                }
                // Every failure path ends here. The auxiliary flags are cleared and the list is
                // refreshed with vendeItem false, so the auxiliary-without-main prompt may appear.
                Auxiliar = false;
                FrmMenuComanda.Auxiliar = false;
                AtualizaListComanda(false);
            }
            return false;
        }

        /// <summary>
        /// Sells one component row of a package. The quantity is the component QTDE times the
        /// package quantity, so 6 per package times 2 packages gives 12. A component that is itself
        /// a package is sold again through EnterBarra as an inner package with price 0.
        /// </summary>
        private bool VendeEmbalagemComanda(DataRow row, Produto prod, bool ProdMontado, string xMultiObs, string barra)
        {
            bool retorno = false;

            string barraEmbalagem = row.GetCell<string>("COD_BARRA_ITEM");
            decimal qtde = row.GetCell<decimal>("QTDE") * prod.produto.QtdeVenda;
            Produto prodBusca = new Produto { produto = { CodBarraEmbal = prod.produto.CodBarra} };
           
            // prodBusca already carries the package barcode in CodBarraEmbal before the search.
            if (bsBusca.TentaBuscar(barraEmbalagem, ref prodBusca.produto, false))
            {
                // Verifica se a embalagem possui alguma embalagem dentro
                if (prodBusca.produto.Embalagem)
                {
                    string sql = "select COD_BARRA_ITEM, QTDE " +
                                 "FROM cad_produto_embalagem WHERE ID_PRODUTO =" + prodBusca.produto.IdProduto;

                    DataTable dataEmb = new DataTable();
                    dataEmb = bsPdv.dbLocal.GetDataTable(sql);

                    // The recursive call passes embInterna true so idEmbPai is not advanced for
                    // the inner package.
                    bool vendeuInterna = EnterBarra(barraEmbalagem, qtde, 0, false, 0, Auxiliar,true);

                    // The id is moved on after an inner package, so the next component of the
                    // outer package gets a new id.
                    ++idEmbalagem;
                    retorno = vendeuInterna;

                }
                else
                {
                    // A plain component gets the current package id and parent group. It is sold
                    // at its own VlrPrecoVenda, with the package barcode kept in CodBarraEmbal.
                    prodBusca.produto.QtdeVenda = qtde;
                    prodBusca.IdEmbalagem = idEmbalagem;                
                    prodBusca.IdEmbalagemPai = idEmbPai;
                    prodBusca.produto.CodBarraEmbal = prod.produto.CodBarra;

                    if (VendeItemListaComanda(prodBusca, barraEmbalagem, prodBusca.produto.VlrPrecoVenda, ProdMontado, IdMontagem, xMultiObs, qtde.ToString()))
                    {
                        AtualizaListComanda(true);
                        retorno = true;
                    }
                    else
                        ucDisplayOperador.Focus();             
                }
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                }
                bsPdv.ExibirTelaMsg(new List<string>() { (barra == null ? "null" : barra), "Produto não encontrado." });
            }

            return retorno;
        }

        /// <summary>
        /// Checks the product with FNC.AnalisaProduto, applies the tab limit (auxiliary items skip
        /// it) and ensures a vendor. It then writes each row with FrmMenuComanda.GravarComanda
        /// before adding it to ItensComanda, ListaVirtualComanda, ListaComanda and IdsImpRemota,
        /// and returns true once a row was written.
        /// </summary>
        private bool VendeItemListaComanda(Produto prod, string aCodBarra, decimal aVlrProduto, bool prodMontado, int IdMontagem, 
                                            string xMultiObs, string qtde)
        {
            // A positive typed quantity tells AnalisaProduto the quantity comes from input, as for
            // a weighed sale.
            bool vendePeso = qtde.ToDecimal() > 0;

            if (FNC.AnalisaProduto(ref prod.produto, aCodBarra, aVlrProduto, false, vendePeso, false, true))
            {
                if (prod.produto.ProdAuxiliar || verificaLimiteComanda(prod))
                {

                    // When this parameter is on, new main items are always appended instead of
                    // inserted at indiceProdAux.
                    bool apenasComanda = bsPdv.Parametros.ItensAuxiliaresAposGeradores.ToBool();

                    // The vendor is asked at the first sale when required. If the dialog yields
                    // none, the input is cleared and nothing is sold.
                    if (bsPdv.Parametros.SolicitaVendedor && Vendedor.IsNull())
                    {
                        PedeVendedorComanda();

                        if (Vendedor.IsNull())
                        {
                            ucDisplayOperador.DisplayInput = "";
                            return false;
                        }
                    }

                    if (_vendedorLegacy != null)
                    {
                        prod.CodVendedor = _vendedorLegacy.CodVendedor;
                        prod.NomeVendedor = _vendedorLegacy.Nome;
                    }


                    // Only assembled items keep the assembly number. Any other sale resets
                    // CodMontagem to 0.
                    int iditem = 0;
                    if (!prodMontado)
                        prod.produto.CodMontagem = 0;
                    else
                        prod.produto.CodMontagem = IdMontagem;

                    // With no typed quantity, a zero QtdeVenda becomes 1. Otherwise a zero
                    // QtdeVenda takes the typed quantity.
                    if (qtde.ToInt32() == 0)
                    {

                        if (prod.produto.QtdeVenda == 0)
                        {
                            prod.produto.QtdeVenda = 1;
                        }
                    }
                    else
                    {
                        if (prod.produto.QtdeVenda == 0)
                        {
                            prod.produto.QtdeVenda = qtde.ToDecimal();
                        }
                    }

                    // Products marked SeparaUnidade and not weighable are split into one-unit
                    // rows. For example 3.5 gives three rows of 1 at the unit price and one row of
                    // 0.5 worth price times 0.5.
                    if (prod.produto.QtdeVenda > 1 && prod.produto.SeparaUnidade && !prod.produto.Pesavel)
                    {
                        int intQtde = Math.Floor(prod.produto.QtdeVenda).ToInt32();

                        decimal resto = 0;

                        resto = prod.produto.QtdeVenda - intQtde;

                        prod.produto.QtdeVenda = 1;
                        prod.produto.VlrBruto = prod.produto.VlrPrecoVenda;
                        prod.ObsItemVenda = xMultiObs;

                        // Each unit row is written separately. A failed write skips that unit and
                        // the loop goes on.
                        for (int i = 0; i < intQtde; i++)
                        {
                            if (FrmMenuComanda.GravarComanda(ref iditem, CodComanda, prod.produto.CodBarra, prod.CodVendedor, 0, prod.produto.VlrPrecoVenda,
                                                    prod.produto.QtdeVenda, prod.produto.VlrBruto, prod.produto.CodMontagem, prod.IdEmbalagem, prod.produto.CodBarraEmbal,
                                                    prod.IdEmbalagemPai , false, prod.ObsItemVenda))
                            {
                                prod.idPdvVendaCfItem = iditem;

                                DateTime dtAux = FNC.RetornaDataHoraSistema();
                                // The date and time are read once so DadosComanda's date and time
                                // fields agree.
                                dadosCmd = new DadosComanda(iditem, CodComanda, prod.produto.CodBarra, prod.CodVendedor, dtAux.Date, 0, 1, prod.produto.QtdeVenda.ToDecimal(),
                                                            prod.produto.VlrBruto, dtAux, prod.produto.VlrPrecoVenda, 0, dtAux,
                                                            IdMontagem, 1, 0, "", prod.IdEmbalagem, prod.produto.CodBarraEmbal, prod.IdEmbalagemPai, prod.ObsItemVenda);

                                // Only non-auxiliary barcodes enter ItensComanda, the table of
                                // main rows.
                                if (!FrmMenuComanda.ProdEAuxiliar(prod.produto.CodBarra))
                                {
                                    DataRow row = ItensComanda.NewRow();
                                    // Columns are filled by position. Columns 15 to 17 keep their
                                    // defaults, and column 19 gets 0 when there is no package
                                    // barcode.
                                    row[0] = iditem;
                                    row[1] = CodComanda;
                                    row[2] = prod.produto.CodBarra;
                                    row[3] = prod.CodVendedor;
                                    row[4] = FNC.RetornaDataHoraSistema().Date;
                                    row[5] = 0;
                                    row[6] = 1;
                                    row[7] = prod.produto.QtdeVenda;
                                    row[8] = prod.produto.VlrBruto;
                                    row[9] = FNC.RetornaDataHoraSistema().TimeOfDay;
                                    row[10] = prod.produto.VlrPrecoVenda;
                                    row[11] = 0;
                                    row[12] = dadosCmd.data;
                                    row[13] = prod.produto.CodMontagem;
                                    row[14] = 1;
                                    row[18] = prod.IdEmbalagem;

                                    if (prod.produto.CodBarraEmbal == "")
                                        row[19] = 0;
                                    else
                                        row[19] = prod.produto.CodBarraEmbal;


                                    // The row is added from its values and accepted, so the table
                                    // holds it as unchanged data.
                                    ItensComanda.Rows.Add(row.ItemArray);
                                    ItensComanda.AcceptChanges();

                                }

                                // Each list entry is a new Produto filled from prod, because prod
                                // is reused for the next unit row.
                                Produto produto = new Produto();
                                Draberix.Framework.Core.Helpers.ObjectHelper.CopyInstance(prod, produto);

                                // After loading, a main item is inserted at the insertion point.
                                // For example, with 4 main rows and 2 auxiliary rows it goes to
                                // position 4, IdsImpRemota entries at 4 or above move up, and
                                // indiceProdAux becomes 5.
                                if (carregouItens && !produto.produto.ProdAuxiliar && !apenasComanda)
                                {
                                    FrmMenuComanda.ListaVirtualComanda.Insert(indiceProdAux, dadosCmd);
                                    FrmMenuComanda.ListaComanda.Insert(indiceProdAux, produto);
                                    AdicionaIdsImpRemota(indiceProdAux);
                                    ++indiceProdAux;
                                }
                                else
                                {
                                    FrmMenuComanda.ListaVirtualComanda.Add(dadosCmd);
                                    FrmMenuComanda.ListaComanda.Add(produto);
                                    AdicionaIdsImpRemota(FrmMenuComanda.ListaComanda.Count - 1);
                                }
                            }
                        }

                        // The fractional remainder becomes its own row, but only when its value is
                        // at least 0.01.
                        if (resto > 0)
                        {
                            prod.produto.QtdeVenda = resto;
                            prod.produto.VlrBruto = prod.produto.VlrPrecoVenda * resto;
                            prod.ObsItemVenda = xMultiObs;

                            if (prod.produto.VlrBruto >= 0.01m)
                            {
                                if (FrmMenuComanda.GravarComanda(ref iditem, CodComanda, prod.produto.CodBarra, prod.CodVendedor, 0, prod.produto.VlrPrecoVenda,
                                                        prod.produto.QtdeVenda, prod.produto.VlrBruto, prod.produto.CodMontagem, prod.IdEmbalagem, prod.produto.CodBarraEmbal,
                                                        prod.IdEmbalagemPai, false, prod.ObsItemVenda))
                                {
                                    prod.idPdvVendaCfItem = iditem;

                                    DateTime dtAux = FNC.RetornaDataHoraSistema();
                                    dadosCmd = new DadosComanda(iditem, CodComanda, prod.produto.CodBarra, prod.CodVendedor, dtAux.Date, 0, 1, prod.produto.QtdeVenda.ToDecimal(),
                                                                prod.produto.VlrBruto, dtAux, prod.produto.VlrPrecoVenda, 0, dtAux,
                                                                IdMontagem, 1, 0, "", prod.IdEmbalagem, prod.produto.CodBarraEmbal, prod.IdEmbalagemPai, prod.ObsItemVenda);


                                    Produto xProduto = new Produto();
                                    Draberix.Framework.Core.Helpers.ObjectHelper.CopyInstance(prod, xProduto);

                                    if (carregouItens && !xProduto.produto.ProdAuxiliar && !apenasComanda)
                                    {
                                        FrmMenuComanda.ListaVirtualComanda.Insert(indiceProdAux, dadosCmd);
                                        FrmMenuComanda.ListaComanda.Insert(indiceProdAux, xProduto);
                                        AdicionaIdsImpRemota(indiceProdAux);
                                        ++indiceProdAux;
                                    }
                                    else
                                    {
                                        FrmMenuComanda.ListaVirtualComanda.Add(dadosCmd);
                                        FrmMenuComanda.ListaComanda.Add(xProduto);
                                        AdicionaIdsImpRemota(FrmMenuComanda.ListaComanda.Count - 1);

                                    }
                                    // The method returns after the remainder row is written.
                                    return true;
                                }
                            }

                        }

                        // Reached when there is no remainder or its write failed. It returns true
                        // even if some unit writes failed.
                        return true;
                    }
                    else
                    {
                        // Single-row sale with the whole quantity and the observation text.
                        prod.ObsItemVenda = xMultiObs;

                        if (FrmMenuComanda.GravarComanda(ref iditem, CodComanda, prod.produto.CodBarra, prod.CodVendedor, 0, prod.produto.VlrPrecoVenda, 
                                                        prod.produto.QtdeVenda, prod.produto.VlrBruto, prod.produto.CodMontagem, prod.IdEmbalagem, prod.produto.CodBarraEmbal,
                                                        prod.IdEmbalagemPai, false, prod.ObsItemVenda))
                        {
                            prod.idPdvVendaCfItem = iditem;
                            // This path stamps the record with DateTime.Now rather than the system
                            // date used by the split path.
                            dadosCmd = new DadosComanda(iditem, CodComanda, prod.produto.CodBarra, prod.CodVendedor, DateTime.Now.Date, 0, 1,
                                                        prod.produto.QtdeVenda, prod.produto.VlrBruto, DateTime.Now, prod.produto.VlrPrecoVenda, 0, DateTime.Now,
                                                        IdMontagem, 1, 0, "", prod.IdEmbalagem, prod.produto.CodBarraEmbal, prod.IdEmbalagemPai, prod.ObsItemVenda);

                            if (!FrmMenuComanda.ProdEAuxiliar(prod.produto.CodBarra))
                            {
                                DataRow row = ItensComanda.NewRow();

                                row[0] = iditem;
                                row[1] = CodComanda;
                                row[2] = prod.produto.CodBarra;
                                row[3] = prod.CodVendedor;
                                row[4] = FNC.RetornaDataHoraSistema();
                                row[5] = 0;
                                row[6] = 1;
                                row[7] = prod.produto.QtdeVenda;
                                row[8] = prod.produto.VlrBruto;
                                row[9] = FNC.RetornaDataHoraSistema().TimeOfDay;
                                row[10] = prod.produto.VlrPrecoVenda;
                                row[11] = 0;
                                row[12] = dadosCmd.data;
                                row[13] = prod.produto.CodMontagem;
                                row[14] = 1;
                                row[18] = prod.IdEmbalagem;

                                if (prod.produto.CodBarraEmbal == "")
                                    row[19] = 0;
                                else
                                    row[19] = prod.produto.CodBarraEmbal;


                                ItensComanda.Rows.Add(row.ItemArray);
                                ItensComanda.AcceptChanges();
                            }

                            Produto xProduto = new Produto();
                            Draberix.Framework.Core.Helpers.ObjectHelper.CopyInstance(prod, xProduto);

                            // Same placement rule as for split rows: insert at the insertion point
                            // after loading, otherwise append.
                            if (carregouItens && !xProduto.produto.ProdAuxiliar && !apenasComanda)
                            {
                                FrmMenuComanda.ListaVirtualComanda.Insert(indiceProdAux, dadosCmd);
                                FrmMenuComanda.ListaComanda.Insert(indiceProdAux, xProduto);
                                AdicionaIdsImpRemota(indiceProdAux);
                                ++indiceProdAux;
                            }
                            else
                            {
                                FrmMenuComanda.ListaVirtualComanda.Add(dadosCmd);
                                FrmMenuComanda.ListaComanda.Add(xProduto);
                                AdicionaIdsImpRemota(FrmMenuComanda.ListaComanda.Count - 1);
                            }

                            return true;
                        }
                    }
                }
            }
            return false;
        }

        //Método usado caso venha uma embalagem por barra ou pelo F3;
        private void AdicionarItem()
        {
            var telaPesquisa = new FrmPesquisaProduto(2);
            var owner = GBL.GetOwnerWindow();
            if (owner != null)
                telaPesquisa.Owner = owner;

            if (telaPesquisa.ShowDialog() == true)
            {
                CadProdutoPesquisa cProduto = telaPesquisa.ProdutoPesquisa;
                EnterBarra(ucDisplayOperador.DisplayInput + cProduto.CodBarra, 0, 0, false, 0, Auxiliar, false);
                verificouEmb = false;
                ucDisplayOperador.DisplayInput = "";
            }
        }

        /// <summary>
        /// Stores the couvert checkbox as 1 or 0 on the tab row. Closing calls it only while the
        /// checkbox is visible, and errors are logged and shown.
        /// </summary>
        private void gravarPagaCouvert()
        {
            int aux = (chkCouvert.IsChecked == true) ? 1 : 0;
            try
            {
                string sql = "update cmtcomandas set paga_couvert = " + aux +
                             "  where codcomanda = " + CodComanda;

                bsPdv.dbLegacy.ExecuteNonQuery(sql);

            }
            catch (Exception ex)
            {
                string errTemp = "Erro ao atualizar paga_couvert, tabela cmtcomandas ";
                FNC.GravaLogAviso(errTemp + " " + ex.Message);
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { errTemp });
            }
        }

        //Verifica se existe alguma justificativa padrao cadastrada no legacy
        private bool VerificaJustificativas(out string mensagem)
        {
            mensagem = null;

            try
            {
                DataSet ds = bsPdv.dbLegacy.GetDataSet("SELECT * FROM CMTCOMANDAJUSTIFICATIVAS");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                mensagem = $"Erro ao remover item." + Environment.NewLine + $"Verifique a conexão com o Servidor.";
                FNC.GravaLogAviso(mensagem + " " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Cancels the row at idProd after a discount guard and the permission and justification
        /// dialogs. A package row cancels its whole package and an assembly row its whole assembly.
        /// It returns true on every path.
        /// </summary>
        private bool CancelaItemComanda(int idProd, string mensagem, bool permissaoOk)
        {
            string justMsg = null;
            // The justification check only shows its connection message and does not stop the
            // cancellation.
            if (!VerificaJustificativas(out justMsg))
            {
                if (justMsg.IsNotNullOrEmpty())
                    bsPdv.ExibirTelaMsg(new List<string> { justMsg });
            }

            // A row already inactive is only reported, on screen and on the reduced keypad.
            if (FrmMenuComanda.ListaComanda[idProd].Inativo)
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimpaDisplay();
                    bsPdv.TECBLO.ExibirTexto("ESTE ITEM JÁ FOI CANCELADO", "PRESSIONE <ESC> PARA CONTINUAR");
                }
                bsPdv.ExibirTelaMsg(new List<string> { "Este item já foi cancelado" });
            }
            #region Test for Parametro DescontoZero
            else
            {
                // Verifica se é possivel remover o item sem invalidar o rateio do desconto
                decimal DescontoZero = 0.0m;
                // Reads the stored discount and whether it is a pre-discount, to check that the
                // rest of the tab can still carry it.
                bool preDesconto = getPreDescontoComanda(CodComanda, ref DescontoZero);

                // The remainder excludes the target row and inactive rows. It sums VlrBruto of
                // every other active row, auxiliary ones included.
                IEnumerable<Produto> listProdSemCancelado = FrmMenuComanda.ListaComanda.Where(x => x != FrmMenuComanda.ListaComanda[idProd] && !x.Inativo);
                decimal SomaDoResto = listProdSemCancelado.Sum(x => x.produto.VlrBruto);
                int CountResto = listProdSemCancelado.Count();

                // The guard applies only when other active rows remain and a discount exists, so
                // the last active item can always be removed.
                if (CountResto > 0 && DescontoZero > 0)
                {
                    string mensagemErroDesconto = "";

                    //* Se o desconto >= resto da comanda -> Não autoriza
                    if (DescontoZero >= SomaDoResto)
                    {
                        mensagemErroDesconto = "O item não pode ser excluido, pois o valor do "+ (preDesconto ? "pré-desconto" : "desconto") 
                                               + " excederá o valor da comanda";
                    }
                        //* Se o (resto da Comanda - desconto) / quantidade de itens <= 0.01 -> Não autoriza
                    else if ((SomaDoResto - DescontoZero) / CountResto <= 0.01.ToDecimal())
                    {
                        mensagemErroDesconto = "O item não pode ser excluido, pois o valor rateado dos itens com " + (preDesconto ? "pré-desconto" : "desconto") + " não pode ser inferior a R$0,01";
                    }

                    //* Se encontrar algum erro exibe o erro
                    if (!string.IsNullOrEmpty(mensagemErroDesconto))
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto(mensagemErroDesconto.ToUpper(), "PRESSIONE <ESC> PARA CONTINUAR");
                        }

                        bsPdv.ExibirTelaMsg(new List<string> { mensagemErroDesconto });
                        return true;
                    }

                }
                #endregion Test for Parametro DescontoZero

                FrmJustificativa telaJust;

                // Verifica se prod pertence a uma embalagem, caso sim cancela a embalagem toda
                if (FrmMenuComanda.ListaComanda[idProd].IdEmbalagem > 0)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.MsgConfirmacao();
                    }

                    if (permissaoOk || bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV,
                        "Este item pertence a uma embalagem." + Environment.NewLine +
                        "Deseja cancelar toda a embalagem?", true))
                    {
                        // When permission was already granted, the action is logged directly
                        // instead of through the permission screen.
                        if (permissaoOk)
                        {
                            GBL.FrmPermOperadorREF.GravarAcaoOperador(TipoAcaoOperador.Cancelamento_item_mesa, bsPdv.OperadorCaixa.IdOperador);
                        }

                        if (permissaoOk || GBL.ExibeTelaPermissaoOperador(FrmMenuComanda.ListaComanda[idProd].idCfItem, "Cancelamento de item", TipoAcessoOperador.permite_cancelar_item_mesa, true, mensagem, true))
                        {
                            telaJust = new FrmJustificativa();
                            telaJust.MinCaracteres = 5;
                            var owner = GBL.GetOwnerWindow();
                            if (owner != null)
                                telaJust.Owner = owner;

                            if (telaJust.ShowDialog() == true)
                            {
                                CancelaEmbalagem(idProd, telaJust.Justificativa);

                            }
                        }
                    }
                }
                else if (FrmMenuComanda.ListaComanda[idProd].Prod.CodMontagem > 0)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.MsgConfirmacao();
                    }

                    if (permissaoOk || bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV,
                        "Este item pertence a uma montagem." + Environment.NewLine +
                        "Deseja cancelar toda a montagem?", true))
                    {
                        if (permissaoOk)
                        {
                            GBL.FrmPermOperadorREF.GravarAcaoOperador(TipoAcaoOperador.Cancelamento_item_mesa, bsPdv.OperadorCaixa.IdOperador);
                        }

                        if (permissaoOk || GBL.ExibeTelaPermissaoOperador(FrmMenuComanda.ListaComanda[idProd].idCfItem, "Cancelamento de item", TipoAcessoOperador.permite_cancelar_item_mesa, true, mensagem, false))
                        {
                            telaJust = new FrmJustificativa();
                            telaJust.MinCaracteres = 5;
                            var owner = GBL.GetOwnerWindow();
                            if (owner != null)
                                telaJust.Owner = owner;

                            if (telaJust.ShowDialog() == true)
                            {
                                CancelaMontagem(idProd, telaJust.Justificativa);
                            }
                        }
                    }
                }
                else
                {
                    // A single row asks for permission unless already granted, logs the action,
                    // and then asks for a titled reason of at least 5 characters.
                    if (!permissaoOk)
                        permissaoOk = GBL.ExibeTelaPermissaoOperador(FrmMenuComanda.ListaComanda[idProd].idCfItem, "Cancelamento de item", TipoAcessoOperador.permite_cancelar_item_mesa, true, mensagem, false);

                    if (permissaoOk)
                    {
                        GBL.FrmPermOperadorREF.GravarAcaoOperador(TipoAcaoOperador.Cancelamento_item_mesa, bsPdv.OperadorCaixa.IdOperador);

                        FrmJustificativa telaCancelar = new FrmJustificativa();
                        telaCancelar.txtTituloJust.Text = "Motivo do cancelamento: ";
                        telaCancelar.MinCaracteres = 5;
                        var owner = GBL.GetOwnerWindow();
                        if (owner != null)
                            telaCancelar.Owner = owner;

                        if (telaCancelar.ShowDialog() == true)
                        {
                            CancelaItemSistemaBanco(idProd, telaCancelar.Justificativa);
                        }
                    }
                }


            }
            return true;
        }

        /// <summary>
        /// Cancels every row whose IdEmbalagemPai matches the chosen row's and stops at the first
        /// failure. If authorization set cancelaAuxiliarEmbalagem during these calls, every active
        /// auxiliary row is cancelled too and the flag is cleared.
        /// </summary>
        private void CancelaEmbalagem(int idx, string justificativa)
        {
            int embPai = FrmMenuComanda.ListaComanda[idx].IdEmbalagemPai;

            for (int x = 0; x < FrmMenuComanda.ListaComanda.Count; ++x)
            {
                if (FrmMenuComanda.ListaComanda[x].IdEmbalagemPai == embPai)
                {
                    if (!CancelaItemSistemaBanco(x, justificativa))
                    {
                        break;
                    }

                }
            }

            if (cancelaAuxiliarEmbalagem)
            {
                // Cancela os itens auxiliares
                for (int x = 0; x < FrmMenuComanda.ListaComanda.Count; ++x)
                {
                    if (!FrmMenuComanda.ListaComanda[x].Inativo && FrmMenuComanda.ListaComanda[x].produto.ProdAuxiliar)
                        CancelaItemSistemaBanco(x, justificativa);
                }

                cancelaAuxiliarEmbalagem = false;

            }

        }


        /// <summary>
        /// Cancels every row sharing the chosen row's assembly number. A failure on one row does
        /// not stop the others, and a row with number 0 cancels nothing.
        /// </summary>
        private void CancelaMontagem(int idx, string justificativa)
        {
            int Montagem = FrmMenuComanda.ListaComanda[idx].Prod.CodMontagem;

            if (Montagem > 0)
            {
                for (int x = 0; x < FrmMenuComanda.ListaComanda.Count; ++x)
                {
                    if (FrmMenuComanda.ListaComanda[x].Prod.CodMontagem == Montagem)
                    {
                        CancelaItemSistemaBanco(x, justificativa);
                    }
                }
            }
        }

        /// <summary>
        /// Marks one row cancelled in CMTCOMANDAVDAAUX or CMTCOMANDAVDA, using the database ID held
        /// at the same index of ListaVirtualComanda. A refusal from AutorizaCancelamentoDoItem
        /// returns false with no message.
        /// </summary>
        private bool CancelaItemSistemaBanco(int idx, string justificativa)
        {
            bool retorno = false;
            string tabela = FrmMenuComanda.ListaComanda[idx].produto.ProdAuxiliar ? "CMTCOMANDAVDAAUX" : "CMTCOMANDAVDA";

            try
            {
                if (AutorizaCancelamentoDoItem(idx))
                {
                    int id = FrmMenuComanda.ListaVirtualComanda[idx].ID;
                    string sql = "UPDATE " + tabela +
                                    " SET STATUS = 0, MOTIVO_CANCELAMENTO = " + justificativa.ToQuoted() +
                                    " WHERE ID = " + id;

                    int r = bsPdv.dbLegacy.ExecuteNonQuery(sql);

                    if (r > 0)
                    {
                        // On success the in-memory row is marked inactive and its item id set to
                        // -1, which AtualizaListComanda shows as cancelled.
                        FrmMenuComanda.ListaComanda[idx].Inativo = true;
                        FrmMenuComanda.ListaComanda[idx].idPdvVendaCfItem = -1;
                        retorno = true;
                    }
                    else
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Item não pode ser cancelado" });
                        retorno = false;
                    }
                }
            }
            catch (Exception erro)
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,new List<string> { "Erro ao gravar cancelamento no Banco" });
                FNC.GravaLogAviso(erro.Message);
                retorno = false;
            }

            return retorno;
        }

        /// <summary>
        /// Each pass cancels the active auxiliary row with the highest ID, so count passes cancel
        /// the newest count rows; count 3 cancels the three newest. An error is logged and ends the
        /// remaining passes.
        /// </summary>
        void CancelaItemAuxiliarSemPrincipal(int codComanda, int count)
        {

            try
            {
                for (int x = 0; x < count; x++)
                {
                    string sql = "UPDATE CMTCOMANDAVDAAUX" +
                    " SET STATUS = 0, MOTIVO_CANCELAMENTO = 'NÃO EXISTE ITEM PRINCIPAL' " +
                    " WHERE CODCOMANDA = " + codComanda +
                    "AND ID = (SELECT MAX(ID) FROM CMTCOMANDAVDAAUX WHERE CODCOMANDA = "+ codComanda +" AND STATUS != 0)";

                    int r = bsPdv.dbLegacy.ExecuteNonQuery(sql);
                }

            }
            catch(Exception ex)
            {
                FNC.GravaLogAviso(ex.Message);
                
            }
        }
              
        /// <summary>
        /// Decides whether cancelling the row at index would leave auxiliary items without a
        /// generating item. It may ask the operator and set cancelaAuxiliarEmbalagem, and it
        /// returns false on refusal or any query error.
        /// </summary>
        private bool AutorizaCancelamentoDoItem(int index)
        {
            // Verifica se o item pode ser cancelado considerando embalagens, montagens e itens geradores de auxiliar

            string codBarra = "";
            int iD = 0;
            int codComanda = 0;

            // Only main rows have an ItensComanda entry. For a higher index the barcode stays
            // empty and the ID 0, so the queries find nothing for it.
            if (index < ItensComanda.Rows.Count)
            {
                codBarra = ItensComanda.GetRowCell<string>(index, "CODBARRA");
                iD = ItensComanda.GetRowCell<int>(index, "ID");
                codComanda = ItensComanda.GetRowCell<int>(index, "CODCOMANDA");
            }

            try
            {
                DataSet dtsProd = bsPdv.dbLegacy.GetDataSet("SELECT IDEMBALAGEM, IDMONTAGEM FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA " +
                                                "WHERE C.STATUS = '1' AND " +
                                                "C.CODCOMANDA = " + codComanda + " AND C.ID = " + iD);

                int embalagemPai = 0;
                int montagemPai = 0;

                if (dtsProd.Tables[0].Rows.Count > 0)
                {
                    embalagemPai = dtsProd.GetRowCell<int>(0,"IDEMBALAGEM") ;
                    montagemPai = dtsProd.GetRowCell<int>(0,"IDMONTAGEM") ;
                }

                // Counts the tab's active rows whose product generates auxiliaries.
                int ProdGeraAux = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA " +
                                                            "WHERE C.STATUS = '1' AND " +
                                                            "C.CODCOMANDA = " + codComanda + " AND P.PRODGERAAUX = 'S'").GetCell<int>(0);

                // Counts the tab's active auxiliary rows. With none, the item can be cancelled
                // freely.
                int ProdAux = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDAAUX C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA " +
                                                            "WHERE C.STATUS = '1' AND " +
                                                            "C.CODCOMANDA = " + codComanda + " AND P.PRODAUX = 'S'").GetCell<int>(0);

                if (FrmMenuComanda.ProdEAuxiliar(codBarra))
                {
                    return true;
                }
                else
                {
                    //Primeiro verifica se existe algum item auxiliar
                    if (ProdAux > 0)
                    {
                        if (embalagemPai > 0)
                        {
                            // Generating rows inside this package, then generating rows outside
                            // it.
                            int prodEmbalagem = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA " +
                                                               "WHERE C.STATUS = '1' AND " +
                                                               "C.CODCOMANDA = " + codComanda + " AND P.PRODGERAAUX = 'S' AND C.IDEMBALAGEM = " + ItensComanda.GetRowCell<int>(index, "IDEMBALAGEM")).GetCell<int>(0);

                            int count = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA " +
                                                               "WHERE C.STATUS = '1' AND " +
                                                                "C.CODCOMANDA = " + codComanda + " AND P.PRODGERAAUX = 'S' AND C.IDEMBALAGEM <> " + ItensComanda.GetRowCell<int>(index, "IDEMBALAGEM")).GetCell<int>(0);

                            if (FrmMenuComanda.ProdGeraAuxiliar(codBarra))
                            {
                                // Cancelling the last generator outside other packages asks once.
                                // Confirming sets cancelaAuxiliarEmbalagem so the package cancel
                                // also removes the auxiliary rows.
                                if ((count == 0 && !cancelaAuxiliarEmbalagem))
                                {
                                    if(bsPdv.ExibirTelaPergunta("Atenção", "Ao cancelar este item \n todos itens auxiliares serão cancelados \n Deseja continuar? ", false))
                                    {
                                        cancelaAuxiliarEmbalagem = true;
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else 
                                    return true;
                            }
                            else if (count == 0 && prodEmbalagem > 0)
                            {
                                if (cancelaAuxiliarEmbalagem)
                                {
                                    return true;
                                }
                                else
                                {
                                    if (bsPdv.ExibirTelaPergunta("Atenção", "Ao cancelar este item \n todos itens auxiliares serão cancelados \n Deseja continuar? ", false))
                                    {
                                        cancelaAuxiliarEmbalagem = true;
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }

                                }                           

                            }
                            else
                            {
                                return true;
                            }
                        }
                        else if(montagemPai > 0)
                        {
                            int count = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA " +
                                                               "WHERE C.STATUS = '1' AND " +
                                                                "C.CODCOMANDA = " + codComanda + " AND P.PRODGERAAUX = 'S' AND C.IDMONTAGEM = " + ItensComanda.GetRowCell<int>(index, "IDMONTAGEM")).GetCell<int>(0);

                            int count1 = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA " +
                                                               "WHERE C.STATUS = '1' AND " +
                                                                "C.CODCOMANDA = " + codComanda + " AND P.PRODGERAAUX = 'S' AND C.IDMONTAGEM <> " + ItensComanda.GetRowCell<int>(index, "IDMONTAGEM")).GetCell<int>(0);

                            // In an assembly, a generator row is refused when no generator exists
                            // outside the assembly, with no question asked.
                            if (FrmMenuComanda.ProdGeraAuxiliar(codBarra))
                            {
                                if ( count1 == 0 )
                                {                                   
                                    return false;
                                }
                                else
                                {
                                    return true;
                                }
                            }                            
                            else if (count1 == 0 && count > 0)
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else if (FrmMenuComanda.ProdGeraAuxiliar(codBarra) && (ProdGeraAux < 2))
                        {
                            if(bsPdv.ExibirTelaPergunta("Atenção", "Ao cancelar este item \n todos itens auxiliares serão cancelados \n Deseja continuar? ", false))
                                return true;
                            else
                                return false;
                        }

                        return true;
                    }

                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Edits an item's observation in memory only, with the item's position shown 1-based in
        /// the title.
        /// </summary>
        private bool PedeObsItemComanda(int idProd)
        {
            string titulo = null;
            bsPdv.VendaPdv.FormataProdutoPedeString(ref titulo, FrmMenuComanda.ListaComanda[idProd].produto, idProd + 1);
            FrmObservacao telaObs = new FrmObservacao(titulo);
            telaObs.txtObservacao.Text = FrmMenuComanda.ListaComanda[idProd].ObsItemVenda;
            telaObs.txtObservacao.SelectAll();
            telaObs.txtObs.Text = "Observação do item";
            var owner = GBL.GetOwnerWindow();
            if (owner != null)
                telaObs.Owner = owner;

            if (telaObs.ShowDialog() == true)
            {
                FrmMenuComanda.ListaComanda[idProd].ObsItemVenda = telaObs.Observacao;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Edits an item's observation with the dialog filtered by the product's group and genre.
        /// It then writes the observation to the database through gravarObservacaoItem.
        /// </summary>
        private bool PedeObsItemComanda2(int idProd)
        {
            string descricao = null;
            bsPdv.VendaPdv.FormataObsProdutoPedeString(ref descricao, FrmMenuComanda.ListaComanda[idProd].produto, (idProd + 1));
            FrmObservacaoItem telaObs = new FrmObservacaoItem(descricao, FrmMenuComanda.ListaComanda[idProd].produto.IdGrupo, FrmMenuComanda.ListaComanda[idProd].produto.IdGenero);
            telaObs.txtObservacaoItem.Text = FrmMenuComanda.ListaComanda[idProd].ObsItemVenda;
            telaObs.txtObservacaoItem.SelectAll();
            telaObs.txtObsItem.Text = "Observação do item";
            var owner = GBL.GetOwnerWindow();
            if (owner != null)
                telaObs.Owner = owner;

            if (telaObs.ShowDialog() == true)
            {
                FrmMenuComanda.ListaComanda[idProd].ObsItemVenda = telaObs.ObservacaoItem;
                gravarObservacaoItem(idProd, FrmMenuComanda.ListaComanda[idProd].ObsItemVenda);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Writes the observation to the main-row table using the ID from ListaVirtualComanda. Null
        /// becomes empty and single quotes are doubled, so "D'Ávila" is stored as written. It
        /// returns true only when a row was updated.
        /// </summary>
        private bool gravarObservacaoItem(int idx, string observacao)
        {
            bool retorno = false;
            try
            {
                int id = FrmMenuComanda.ListaVirtualComanda[idx].ID;
                string sql = "update cmtcomandavda set OBS = '" + 
                             (observacao ?? "").Replace("'", "''") + "' where codcomanda = " + CodComanda + " and ID = " + id;
                int r = bsPdv.dbLegacy.ExecuteNonQuery(sql);

                if (r > 0)
                    retorno = true;

            }
            catch (Exception ex)
            {
                string errTemp = "Erro ao conectar com servidor";
                FNC.GravaLogAviso(errTemp + " " + ex.Message);
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { errTemp });
                return false;
            }
            return retorno;
        }

        /// <summary>
        /// Shows the vendor dialog with the table password option. A chosen vendor is converted,
        /// matched to its legacy record and shown by name, and closing without one sets Sair.
        /// </summary>
        public void PedeVendedorComanda()
        {
            
            var telaVendedor = new FrmVendedor();
            
            var owner = GBL.GetOwnerWindow();
            if (owner != null)
                telaVendedor.Owner = owner;

            telaVendedor.PedeSenha = bsPdv.Pdv.MesaPedeSenhaVendedor;
            telaVendedor.ucDisplayVendedor.Focus();
            telaVendedor.ShowDialog();

            if (telaVendedor.Vendedor != null)
            {
                Vendedor = FNC.Converte(telaVendedor.Vendedor);
                _vendedorLegacy = FrmMenuComanda.BuscarVendedorLegacy(Vendedor.IdVendedor);

                // Names of 19 or more characters are cut to 16 plus "...", so the label never
                // exceeds 19 characters.
                txtNomeVendedor.Text = (Vendedor.Nome.Length < 19) ? Vendedor.Nome : Vendedor.Nome.Truncate(16) + "...";

                FrmMenuComanda.inseriuVendedor = true;
                Sair = false;
            }
            else
            {
                Sair = true;
            }
        }


        /// <summary>
        /// Returns true when the limit parameter is off. Otherwise the limit is the tab's
        /// VLRLIMITE, or the larger of it and the category/event limit when both ids are set, with
        /// -1 meaning unset. A limit of 0 means no limit, and a read error returns false, blocking
        /// the sale.
        /// </summary>
        private bool verificaLimiteComanda(Produto aProduto)
        {

            if (bsPdv.Parametros.DefineLimiteMesa.ToBool())
            {
                DataSet ds = new DataSet();

                try
                {
                    ds = bsPdv.dbLegacy.GetDataSet("SELECT VLRLIMITE, ISNULL(IDEVENTO,-1) AS IDEVENTO, ISNULL(IDCATEGORIA,-1) AS IDCATEGORIA FROM CMTCOMANDAS "
                                                    + "WHERE CODCOMANDA=" + CodComanda);

                }
                catch (Exception ex)
                {
                    string errTemp = "Erro ao conectar com servidor";
                    FNC.GravaLogAviso(errTemp + " " + ex.Message);
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { errTemp });
                    return false;
                }


                decimal VlrLimiteComanda = ds.GetCell<decimal>("VLRLIMITE");
                decimal VlrLimiteMesa = ds.GetCell<decimal>("VLRLIMITE");

                int codEvento = ds.GetCell<int>("IDEVENTO");
                int codCategoria = ds.GetCell<int>("IDCATEGORIA");

                //Limite de comanda pela categoria / evento
                if (codEvento >= 0 && codCategoria >= 0)
                {
                    ds = bsComanda.getDadosByCodComanda(CodComanda);
                    VlrLimiteMesa = ds.GetCell<decimal>("VLRLIMITE");

                    //Para fins de sempre testar o maior limite

                    VlrLimiteComanda = VlrLimiteComanda >= VlrLimiteMesa ? VlrLimiteComanda : VlrLimiteMesa;
                }

                // Calculo do valor atual

                decimal TotalComandaAtual = (ValorTotalComanda + aProduto.VlrLiquidoTotal) - ValorTotalDesconto;

                if (VlrLimiteComanda != 0 && !limiteLiberado)
                {
                    if (TotalComandaAtual > VlrLimiteComanda)
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { $"Ultrapassou o valor limite da {FrmMenuComanda.nome}." + Environment.NewLine + "Consulte a Gerência!" });
                        if (!bsPdv.ExibirTelaPermissaoOperador3(bsPdv.VendaPdv.cadClienteVenda.IdCliente, $"Liberar Limite da {FrmMenuComanda.nome}.", TipoAcessoOperador.permite_libera_cliente, true, "", false))
                        {
                            return false;
                        }
                        else
                        {
                            limiteLiberado = true;
                        }
                    }
                }

                return true;
            }

            return true;
        }

        //Controle do leitor autocomanda
        private bool PermiteExibirMenu()
        {
            DateTime theTime = DateTime.Now;
            bool permite;

            if (lastUserInput == DateTime.MinValue)
            {
                lastUserInput = theTime;
                permite = true;
            }
            else
            {
                var ts = theTime.Subtract(lastUserInput);
                permite = ts.TotalMilliseconds >= 100;
            }
            return permite;
        }
        #endregion Metodos

        #region Logica/Controle da tela para funcoes de observacao e cancelamento

        /// <summary>
        /// Finishes a pending observation or cancellation. doEnter acts on the selected row;
        /// otherwise the operator types an item number and the callback built by GBL acts on it.
        /// The mode flag is then cleared and the list refreshed.
        /// </summary>
        private void ExibirFuncao(bool doEnter)
        {           
            bool endHandled = false;

            if (PDV.BL.Status.EmProcessoObs)
            {
                if (doEnter)
                {
                    int idProd = lstVenda.SelectedIndex;

                    PedeObsItemComanda2(idProd);
                }
                else
                {
                    // Exibe Tela solicitando o indice
                    Func<string, bool> fr = (indItem) => PedeObsItemComanda2(indItem.ToInt32());
                    Func<string, bool> aux = GBL.CriaFuncaoNumItemObs(fr, true);

                    ParamPedeValor tela = new ParamPedeValor();
                    tela.titulo = "Observação no Item";
                    // The dialog fields start as an integer entry with no decimals and truncation.
                    tela.valor = -5;
                    tela.qtdCasaDecimal = 0;
                    tela.nType = Draberix.Framework.Windows.Enumerates.NumberType.Integer;
                    tela.rule = RoundingRule.Truncate;
                    tela.textoSolicitacao = "N° do Item";
                    tela.funcao = aux;

                    GBL.PedeValor(tela, "NR DO ITEM:", tela.qtdCasaDecimal);
                    lstVenda.SelectedIndex = -1;
                    ucDisplayOperador.Focus();

                }

                endHandled = true;
                PDV.BL.Status.EmProcessoObs = false;
            }
            else if (PDV.BL.Status.EmProcessoCancelamento )
            {
                if (doEnter)
                {
                    int idProd = lstVenda.SelectedIndex;

                    CancelaItemComanda(idProd, "", false);
                }
                else
                {
                    // Exibe Tela solicitando o indice
                    Func<string, string, bool> fr = (indItem, just) => CancelaItemComanda(indItem.ToInt32(),just, false);
                    Func<string, bool> aux = GBL.CriaFuncaoNumItem(fr, true);

                    ParamPedeValor tela = new ParamPedeValor();
                    tela.titulo = "Cancelamento do Item";
                    tela.valor = -5;
                    tela.qtdCasaDecimal = 0;
                    tela.nType = Draberix.Framework.Windows.Enumerates.NumberType.Integer;
                    tela.rule = RoundingRule.Truncate;
                    tela.textoSolicitacao = "N° do Item";
                    tela.funcao = aux;

                    GBL.PedeValor(tela, "NR DO ITEM:", tela.qtdCasaDecimal);

                    ucDisplayOperador.Focus();

                }
                endHandled = true;
                PDV.BL.Status.EmProcessoCancelamento = false;
            }

            if (endHandled)
            {
                //Após o cancelamento, passa pelo processo de atualização de lista
                AtualizaListComanda(false);
            }

        }

        /// <summary>
        /// Needs at least one active row and discount permission. The operator chooses percentage,
        /// value or pre-discount, and the applied value is written only if each non-auxiliary
        /// active row would still carry at least 0.01.
        /// </summary>
        private void DescontoComanda()
        {
            var lista = FrmMenuComanda.ListaComanda.FindAll(p => !p.Inativo);
            if (lstVenda.Items.Count > 0 && !lista.IsNullOrEmpty())
            {
                if (GBL.ExibeTelaPermissaoOperador("Desconto " + FrmMenuComanda.nome, TipoAcessoOperador.permite_aplica_desconto, true, false))
                {
                    decimal vlrTestar = 0.00m;
                    decimal vlrDesconto = 0.00m;
                    decimal ValComanda = 0;
                    bool tipoDesconto = getPreDescontoComanda(CodComanda, ref ValComanda);
                    TipoAplicacao tipoAplica = GBL.ExibeTelaPerguntaDesconto3Btn(tipoDesconto, ValComanda > 0);

                    if (tipoAplica != TipoAplicacao.Cancelado)
                    {
                        ParamPedeDesconto param = new ParamPedeDesconto();

                        param.localAplicacao = LocalAplicacao.Cupom;
                        // The split check divides only among non-auxiliary active rows.
                        lista = lista.FindAll(p => !p.produto.ProdAuxiliar);
                        param.PercDescMaxPermitido = bsPdv.Parametros.DescontoMaximoPermitido;
                        // Percentages are entered with 2 decimals and values with 4.
                        param.qtdeCasasDecimais = (tipoAplica == TipoAplicacao.Percentual) ? 2 : 4;
                        param.tipoAplicacao = tipoAplica;
                        param.vlrTotal = ValorTotalComanda;
                        param.valor = getDescontoComanda(CodComanda, tipoAplica.Equals(TipoAplicacao.Percentual) ? true : false);
                        param.comanda = true;

                        vlrTestar = FNC.VlrDesconto.Invoke(param);

                        // For example, a total of 10.00 over 3 rows with discount 9.98 gives 0.02
                        // / 3, about 0.0067, and is refused.
                        if (((param.vlrTotal - param.vlrDescontoAplicado) / lista.Count) >= 0.01.ToDecimal())
                        {
                            vlrTestar = param.vlrDescontoAplicado; // Usado para testar valor no Banco de Dados
                            vlrDesconto = param.percDescontoAplicado;    // Usado para Percentual no Banco de Dados
                            // A pre-discount is stored with PREDESCONTO 1 so every later refresh
                            // recalculates it against the total.
                            bool comanda = gravarDesconto(vlrTestar, vlrDesconto, tipoAplica == TipoAplicacao.Pre ? 1 : 0);

                            if (comanda)
                            {
                                mostraDesconto(vlrTestar, tipoAplica == TipoAplicacao.Pre);
                                ValorTotalDesconto = vlrTestar;
                            }
                            else
                            {
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                                    new List<string>() { "Erro ao aplicar desconto" });
                            }
                        }
                        else
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                                new List<string>() { "Desconto não permitido. Valor rateado do item não pode ser inferior a R$0,01" });
                        }

                    }
                    else
                    {
                        vlrTestar = 0;
                        vlrDesconto = 0;
                    }
                }
            }
            PDV.BL.Status.EmProcessoDesconto = false;
        }
        /// <summary>
        /// Runs after every list refresh. When the tab is flagged PREDESCONTO and still has active
        /// rows, the stored PERCDESCONTO is validated again against the current ValorTotalComanda
        /// and, while non-auxiliary rows remain, the new value and percentage are written, so the
        /// pre-discount follows the total.
        /// With no active row, the discount is cleared. A normal discount on a tab that has rows is
        /// left alone.
        /// </summary>
        private void PreDescontoComanda()
        {
            var lista = FrmMenuComanda.ListaComanda.FindAll(p => !p.Inativo);
            decimal vlrPreDesconto = 0;
            bool tipoDesconto = getPreDescontoComanda(CodComanda, ref vlrPreDesconto);

            if ((lstVenda.Items.Count > 0 && !lista.IsNullOrEmpty()) & tipoDesconto)
            {
                decimal vlrTestar = 0.00m;
                decimal vlrDesconto = 0.00m;

                ParamPedeDesconto param = new ParamPedeDesconto();

                param.localAplicacao = LocalAplicacao.Cupom;
                lista = lista.FindAll(p => !p.produto.ProdAuxiliar);
                param.PercDescMaxPermitido = bsPdv.Parametros.DescontoMaximoPermitido;
                param.qtdeCasasDecimais = 4;   
                param.tipoAplicacao = TipoAplicacao.Pre;
                param.vlrTotal = ValorTotalComanda;
                param.valor = getDescontoComanda(CodComanda, false);
                param.comanda = true;

                FNC.ValidarDesconto(param, param.valor);

                // The same per-row test as DescontoComanda. For example, a total of 50.00 over 4
                // rows allows an applied discount of up to 49.96.
                if (lista.Count > 0 && ((param.vlrTotal - param.vlrDescontoAplicado) / lista.Count) >= 0.01.ToDecimal())
                {
                    vlrTestar = param.vlrDescontoAplicado;
                    vlrDesconto = param.percDescontoAplicado;
                    bool comanda = gravarDesconto(vlrTestar, vlrDesconto, 1);

                    if (comanda)
                    {
                        mostraDesconto(vlrTestar, true);
                        ValorTotalDesconto = vlrTestar;
                    }
                    else
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                            new List<string>() { "Erro ao aplicar Pre-Desconto" });
                    }

                } else if (lista.Count > 0)
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                        new List<string>() { "Pre-Desconto não permitido. Valor rateado do item não pode ser inferior a R$0,01" });
                }


            }else
            {
                if (lstVenda.Items.Count <= 0 || lista.IsNullOrEmpty())
                {
                    bool comanda = gravarDesconto(0, 0, 1);

                    if (comanda)
                    {
                        mostraDesconto(0, true);
                        ValorTotalDesconto = 0;
                    }
                }
            }

            PDV.BL.Status.EmProcessoDesconto = false;
        }

        //Gravacao todos de Desconto/Pre-Desconto são controlados por este metodo
        private bool gravarDesconto(decimal vlrDesconto, decimal percDesconto, int pre)
        {
            bool retorno = false;

            try
            {
                if (vlrDesconto <= 0 && percDesconto <= 0)
                    pre = 0;

                string sql = "update CMTCOMANDAS set VLRDESCONTO = " + vlrDesconto.ToString().Replace(",", ".") +
                                ", PERCDESCONTO = " + percDesconto.ToString().Replace(",", ".") +
                                " ,PREDESCONTO = " + pre + 
                                " WHERE CODCOMANDA = " + CodComanda;


                int r = bsPdv.dbLegacy.ExecuteNonQuery(sql);

                if (r > 0)
                    retorno = true;

            }
            catch (Exception ex)
            {
                string errTemp = "Erro ao conectar com servidor";
                FNC.GravaLogAviso(errTemp + " " + ex.Message);
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { errTemp });
                return false;
            }
            return retorno;
        }


        /// <summary>
        /// Returns the PREDESCONTO flag and writes VLRDESCONTO into vlr. With no row, it returns
        /// false and leaves vlr unchanged, and a read error is only logged.
        /// </summary>
        private bool getPreDescontoComanda(int codComanda, ref decimal vlr)
        {
            bool retorno = false;

            string sql = @"SELECT  PREDESCONTO,VLRDESCONTO  FROM CMTCOMANDAS WHERE CODCOMANDA = " + codComanda;
            try
            {
                DataTable dt = bsPdv.dbLegacy.GetDataTable(sql);

                if (dt != null)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        retorno = (row["PREDESCONTO"]).ToBool();
                        vlr = (row["VLRDESCONTO"]).ToDecimal();
                    }
                }
            }
            catch
            {
                FNC.GravaLogAviso($"Não foi possível recuperar o desconto da {FrmMenuComanda.nome}.");
            }

            return retorno;
        }

        /// <summary>
        /// Returns VLRDESCONTO when valor is true and PERCDESCONTO otherwise, or 0 when there is no
        /// row or the read fails.
        /// </summary>
        private decimal getDescontoComanda(int codComanda, bool valor)
        {
            decimal vlr = 0;

            string sql = @"SELECT VLRDESCONTO, PERCDESCONTO FROM CMTCOMANDAS WHERE CODCOMANDA = "+ codComanda;
            try
            {
                DataTable dt = bsPdv.dbLegacy.GetDataTable(sql);

                if (dt != null)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        if (valor)
                            vlr = (row["VLRDESCONTO"]).ToDecimal();
                        else
                            vlr = (row["PERCDESCONTO"]).ToDecimal();
                    }
                }
            }
            catch
            {
                FNC.GravaLogAviso($"Não foi possível recuperar o desconto da {FrmMenuComanda.nome}.");
            }

            return vlr;
        }

        /// <summary>
        /// Writes any value as text on the display's top line, and is also reached from other code
        /// through FNC.SetaFrmComandaDisplayTL_UI.
        /// </summary>
        public void SetaDisplayTL_UI(object texto)
        {
            ucDisplayOperador.txtDisplayTop.Text = texto.ConvertTo<string>();
        }

        /// <summary>
        /// Rebuilds the display rows and the totals from ListaComanda, reading each row's time from
        /// ListaVirtualComanda at the same index. With vendeItem false it may offer to cancel
        /// auxiliary rows that have no main item, and it then revalidates the pre-discount and
        /// refreshes the top line and total boxes.
        /// </summary>
        private void AtualizaListComanda(bool vendeItem)
        {
            List<ModeloProdutoVenda> lista = new List<ModeloProdutoVenda>();
            ModeloProdutoVenda prod = null;
            ValorTotalComanda = 0;
            ValorTotalAuxiliar = 0;
            ValorTotalComandaCouvCons = 0;
            string descricao = "";

            for (int x = 0; x < FrmMenuComanda.ListaComanda.Count; ++x)
            {
                prod = new ModeloProdutoVenda();
                prod.Indice = x + 1;
                prod.CodBarra = FrmMenuComanda.ListaComanda[x].produto.CodBarra;
                descricao = FrmMenuComanda.ListaComanda[x].produto.Descricao;
                // Descriptions longer than 22 trimmed characters are cut to 19 plus "...". A
                // 30-character name therefore shows as 22 characters.
                prod.Descricao = (FrmMenuComanda.ListaComanda[x].produto.Descricao.TrimEnd().Length <= 22) ?
                                                   FrmMenuComanda.ListaComanda[x].produto.Descricao : FrmMenuComanda.ListaComanda[x].produto.Descricao.Truncate(19).TrimEnd() + "...";
                prod.Hora = FrmMenuComanda.ListaVirtualComanda[x].hora.ToShortTimeString();
                prod.NomeVendedor = (FrmMenuComanda.ListaComanda[x].NomeVendedor.IsNullOrEmpty() ? "" : (FrmMenuComanda.ListaComanda[x].NomeVendedor.Length < 19) ? 
                                                                                            FrmMenuComanda.ListaComanda[x].NomeVendedor : FrmMenuComanda.ListaComanda[x].NomeVendedor.Truncate(16) + "...");
                prod.Quantidade = FrmMenuComanda.ListaComanda[x].produto.QtdeVenda;
                prod.Tributo = FrmMenuComanda.ListaComanda[x].produto.Tributacao.ToString();
                prod.Unidade = FrmMenuComanda.ListaComanda[x].produto.UndVenda;
                prod.ValorSubTotal = FrmMenuComanda.ListaComanda[x].produto.VlrBruto;
                prod.VlrDesconto = FrmMenuComanda.ListaComanda[x].VlrDesconto;
                prod.VlrPrecoUnitario = FrmMenuComanda.ListaComanda[x].produto.VlrPrecoVenda;
                prod.Observacao = FrmMenuComanda.ListaComanda[x].ObsItemVenda;
                prod.Cancelado = FrmMenuComanda.ListaComanda[x].Inativo;
                prod.ValorSubTotalAux = FrmMenuComanda.ListaComanda[x].produto.ProdAuxiliar? FrmMenuComanda.ListaComanda[x].produto.VlrBruto : 0;
                prod.Auxiliar = FrmMenuComanda.ListaComanda[x].produto.ProdAuxiliar;
                prod.Observacao = FrmMenuComanda.ListaComanda[x].ObsItemVenda;
                lista.Add(prod);

                // Auxiliary rows feed only the auxiliary total, while main rows go through
                // TotalPagarAdd.
                if (FrmMenuComanda.ListaComanda[x].produto.ProdAuxiliar && !prod.Cancelado)
                    ValorTotalAuxiliar += Math.Round(FrmMenuComanda.ListaComanda[x].produto.VlrBruto, 2);

                if (!prod.Cancelado && !FrmMenuComanda.ListaComanda[x].produto.ProdAuxiliar)
                    TotalPagarAdd(prod.ValorSubTotal, prod.CodBarra, x);

            }

            var _itemSource = lista.FindAll(p => !p.Cancelado);

            itemSourceAuxiliar = _itemSource.FindAll(p => p.Auxiliar == true);
            _itemSource = _itemSource.FindAll(p => p.Auxiliar == false);

            // Se nao tiver item gerador de auxiliar pergunta se cancela os itens auxiliares
            if (!FrmMenuComanda.CmdPossuiProdGeraAux(CodComanda) && itemSourceAuxiliar.Count > 0)
            {
                // The loading screen is closed first so the question is visible.
                bsPdv.FechaTelaProcesso();
                if (!vendeItem)
                {
                    if (bsPdv.ExibirTelaPergunta("Atenção", FrmMenuComanda.nome +" "+ FrmMenuComanda.codigoComanda + "\n possui itens auxiliares," 
                                             +"\n porém não possui item principal. \n Deseja cancelar os itens auxiliares? ", true))
                    {
                        // After the database cancel, the in-memory rows and the display rows are
                        // marked cancelled, and the top line is cleared because prod is set to
                        // null.
                        CancelaItemAuxiliarSemPrincipal(FrmMenuComanda.codigoComanda, itemSourceAuxiliar.Count);

                        ValorTotalAuxiliar = 0;
                        prod = null;

                        for (int x = 0; x < FrmMenuComanda.ListaComanda.Count ; ++x)
                        {
                            if (FrmMenuComanda.ListaComanda[x].produto.ProdAuxiliar)
                            {
                                FrmMenuComanda.ListaComanda[x].Inativo = true;
                                FrmMenuComanda.ListaComanda[x].idPdvVendaCfItem = -1;
                            }
                        }

                        for (int x = 0; x < lista.Count ; ++x)
                        {
                            if (lista[x].Auxiliar)
                            {
                                lista[x].Cancelado = true;
                            }
                        }

                        itensAuxCancelados = true;                      

                        // ItemsSource must be null before Items.Clear, and assigning the new list
                        // makes the ListBox show the rebuilt rows.
                        lstVenda.ItemsSource = null;
                        lstVenda.Items.Clear();
                        lstVenda.ItemsSource = lista;
                    } else
                    {
                        lstVenda.ItemsSource = null;
                        lstVenda.Items.Clear();
                        lstVenda.ItemsSource = lista;
                    }
                }
                else
                {
                    lstVenda.ItemsSource = null;
                    lstVenda.Items.Clear();
                    lstVenda.ItemsSource = lista;
                }
                
            }
            else
            {
                lstVenda.ItemsSource = null;
                lstVenda.Items.Clear();
                lstVenda.ItemsSource = lista;               
            }

            // Runs after the totals are rebuilt, so the pre-discount is checked against the
            // current total.
            PreDescontoComanda();

            // Atualiza Display para ficar igual ao auto atendimento
            if (prod.IsNull())
            {
                SetaDisplayTL_UI("");
            }
            else
            {
                // Whole quantities show without decimals, for example "2 UN X ...". Others use
                // SYS_NUM_DEC_QTDE decimals, and descricao is the last row's full name cut to 30
                // characters.
                if (prod.Quantidade.SubstractDecimalPart() == 0)
                {
                    SetaDisplayTL_UI(prod.Quantidade.ToDecimalFormat(0) + " " + prod.Unidade +
                                            " X " + descricao.Truncate(30));
                }
                else
                {
                    SetaDisplayTL_UI((prod.Quantidade.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE)) + " " + prod.Unidade +
                                            " X " + descricao.Truncate(30));
                }
            }

            if (lista.Count > 0)
            {
                lstVenda.ScrollIntoView(lista.Last());

            }

            // With couvert or consumption in use, the total box is filled by
            // calculaCouvertConsumacao; otherwise it shows the items only.
            if (bsPdv.Parametros.CodBarraComplCouvert != "" || bsPdv.Parametros.UsaConsumacao == 1)
            {
                calculaCouvertConsumacao(FrmMenuComanda.codigoComanda, chkCouvert.IsChecked == true, false);
            }
            else
            {
                decimal total = ValorTotalComanda.ToDecimal(2);
                txtTotalComanda.Text = total.ToString("###,###,##0.00"); // Apenas o valor dos itens, não incluindo Auxiliares
            }

            // Formatando valor Decimal para retirar o Bug que ocorre quando a Variavel que guarda o valor dos produtos
            // vendidos tem valores excessivos, ex: 6600.77
            decimal TotalComanda = ValorTotalComanda.ToDecimal(2);
            decimal TotalAux = ValorTotalAuxiliar.ToDecimal(2);

            txtTotalItens.Text = TotalComanda.ToString("###,###,##0.00");
            txtTotalItensAux.Text = TotalAux.ToString("###,###,##0.00");

            // The auxiliary total is shown only when it is above zero.
            txtTotalItensAux.Visibility = (ValorTotalAuxiliar > 0) ? Visibility.Visible : Visibility.Collapsed;
            lblTotalItensAux.Visibility = (ValorTotalAuxiliar > 0) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Drops any list selection and returns typing to the display.
        /// </summary>
        private void VoltaFocoUc()
        {
            lstVenda.SelectedIndex = -1;
            ucDisplayOperador.Focus();
        }

        /// <summary>
        /// Selects and focuses the last row so arrow keys move through the list. A row container
        /// that is not generated yet gives a null that is caught and logged, and the callers run it
        /// only when the list has rows.
        /// </summary>
        private void FocoListaFuncao()
        {
            try
            {
                var itemCount = lstVenda.Items.Count - 1;

                lstVenda.SelectedItem = lstVenda.Items.GetItemAt(itemCount);

                lstVenda.ScrollIntoView(lstVenda.SelectedItem);

                ((UIElement)lstVenda.ItemContainerGenerator.ContainerFromItem(lstVenda.SelectedItem)).Focus();

            }
            catch (NullReferenceException ex)
            {
                FNC.GravaLogInfo("Exceção ((UIElement)this.lstVenda.ItemContainerGenerator.ContainerFromItem null ocorreu FrmComanda:FocoListaFuncao. exception:" + ex.Message);
            }

        }

        /// <summary>
        /// Shows the value labelled "Pré-Desconto" or "Desconto". A zero or negative value leaves
        /// the labels as they are.
        /// </summary>
        private void mostraDesconto(decimal vlrDesconto, bool preDescAtivo)
        {
            if (vlrDesconto > 0)
            {
                if (preDescAtivo)
                    lblDescontos.Text = "Pré-Desconto: ";
                else
                    lblDescontos.Text = "Desconto: ";

                txtTotalDescontos.Visibility = Visibility.Visible;
                lblDescontos.Visibility = Visibility.Visible;
                txtTotalDescontos.Text = vlrDesconto.ToDecimalFormat(2);
            }
        }

        #endregion Logica/Controle da tela para funcoes de observacao e cancelamento

        #region Logica/Controle do ucDisplay

        /// <summary>
        /// True while a cancellation or an observation is in progress. The selection handler keeps
        /// the list selection only in that state.
        /// </summary>
        public bool EmFuncao()
        {

            bool retorno = false;

            // Se a tela está em processo de observação ou cancelamento, não converte para codigo de barras
            bool matriculaComanda = PDV.BL.Status.EmProcessoCancelamento;
            bool obs = PDV.BL.Status.EmProcessoObs;

            if (matriculaComanda | obs)
                retorno = true;

            return retorno;
        }

        /// <summary>
        /// Turns the stored WinForms key into a WPF KeyDown event and passes it to
        /// txtDisplayInput_KeyDown, so keyEventArgs holds it for ExibirDigito. It uses the
        /// keyboard's active source or else this window's, and keyEventArgs keeps its old value
        /// when neither exists.
        /// </summary>
        private void AdicionarKey(object sender)
        {
            Key key = KeyInterop.KeyFromVirtualKey((int)teclaPress.KeyCode);

            if (Keyboard.PrimaryDevice.ActiveSource != null)
            {
                var args = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, key)
                {
                    RoutedEvent = Keyboard.KeyDownEvent
                };
                txtDisplayInput_KeyDown(sender, args);
            }
            else
            {
                var source = PresentationSource.FromVisual(this);

                if (source != null)
                {
                    var args = new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, key)
                    {
                        RoutedEvent = Keyboard.KeyDownEvent
                    };
                    txtDisplayInput_KeyDown(sender, args);
                }
            }
        }

        /// <summary>
        /// Applies one key to the display and echoes it to the hardware keypad when present. A full
        /// input accepts only backspace, and a selection is deleted first with one keypad erase per
        /// character.
        /// </summary>
        private static void ExibirDigito(UcDisplay dsp, KeyEventArgs e, bool ecoaBarra, int digitos)
        {
            if (dsp.txtDisplayInput.MaxLength == dsp.DisplayInput.Length
                    && GBL.ConvertKeyShort(e) != PDV.BL.bsPdv.Teclado.CodBackspace)
            {
                return;
            }

            long keyTemp = GBL.ConvertKeyShort(e);
            WinFormsKey key = (WinFormsKey)keyTemp;

            if (dsp.SelectionLength > 0)
            {
                if (bsPdv.TECBLO != null)
                {
                    for (int i = dsp.SelectionLength; i > 0; i--)
                    {
                        bsPdv.TECBLO.Apaga();
                    }
                }
                dsp.DisplayInput = dsp.DisplayInput.Remove(dsp.SelectionStart, dsp.SelectionLength);
            }

            // Decimal mask guard for display lengths 10, 12 and 15 with at least 2 decimals. With
            // a comma, it stops when the decimals equal digitos; without, it stops when the
            // integer part reaches MaxLength − 4. For example, length 10 stops at 6 digits; the
            // call in this window passes 0, so the guard is skipped there.
            if (digitos >= 2
                && (dsp.MaxLength >= 9 && dsp.MaxLength <= 15)
                && dsp.SelectionLength == 0
                && keyTemp != bsPdv.Teclado.CodBackspace
                && keyTemp != bsPdv.Teclado.CodVirgula
                && keyTemp != bsPdv.Teclado.CodVezes)
            {
                
                int maxLength = dsp.MaxLength;
                string input = dsp.DisplayInput.Replace(".", "");

                switch (maxLength)
                {
                    case 10:
                    case 12:
                    case 15:

                        bool temVirgula = input.IndexOf(',') > -1;

                        if (temVirgula)
                        {
                            int casasDecimais = input.Split(',')[1].Length;
                            if (casasDecimais == digitos)
                                return;
                        }
                        else
                        {
                            int length = input.Length;
                            if (length == maxLength - 4)
                                return;

                        }
                        break;
                }
            }

            // Only with a hardware keypad present does the rest of this block run. Digits are
            // echoed to it, while commas and asterisks are also appended to DisplayInput.
            if (bsPdv.TECBLO != null)
            {
                if (keyTemp == bsPdv.Teclado.CodBackspace)
                {
                    if (dsp.DisplayInput.Trim() != "")
                    {
                        // Backspace is echoed to the keypad only while the input is shorter than
                        // 33 characters for one keypad class, or 40 otherwise.
                        if ((
                            bsPdv.TECBLO.It_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC
                            && dsp.DisplayInput.Length < 33) || dsp.DisplayInput.Length < 40)
                        {
                            if (ecoaBarra) bsPdv.TECBLO.Apaga();
                        }

                        dsp.DisplayInput = dsp.DisplayInput.Substring(0, dsp.DisplayInput.Length - 1);
                    }
                }
                else if (dsp.DisplayInput.Length < dsp.MaxLength)
                {
                    if (keyTemp == bsPdv.Teclado.CodZero || key == WinFormsKey.NumPad0)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("0", dsp.txtDisplayInput);
                    }
                    else if (keyTemp == bsPdv.Teclado.CodUm || key == WinFormsKey.NumPad1)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("1", dsp.txtDisplayInput);
                    }
                    else if (keyTemp == bsPdv.Teclado.CodDois || key == WinFormsKey.NumPad2)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("2", dsp.txtDisplayInput);
                    }
                    else if (keyTemp == bsPdv.Teclado.CodTres || key == WinFormsKey.NumPad3)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("3", dsp.txtDisplayInput);
                    }
                    else if (keyTemp == bsPdv.Teclado.CodQuatro || key == WinFormsKey.NumPad4)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("4", dsp.txtDisplayInput);
                    }
                    else if (keyTemp == bsPdv.Teclado.CodCinco || key == WinFormsKey.NumPad5)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("5", dsp.txtDisplayInput);
                    }
                    else if (keyTemp == bsPdv.Teclado.CodSeis || key == WinFormsKey.NumPad6)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("6", dsp.txtDisplayInput);
                    }
                    else if (keyTemp == bsPdv.Teclado.CodSete || key == WinFormsKey.NumPad7)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("7", dsp.txtDisplayInput);
                    }
                    else if (keyTemp == bsPdv.Teclado.CodOito || key == WinFormsKey.NumPad8)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("8", dsp.txtDisplayInput);
                    }
                    else if (keyTemp == bsPdv.Teclado.CodNove || key == WinFormsKey.NumPad9)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("9", dsp.txtDisplayInput);
                    }
                    else if (keyTemp == bsPdv.Teclado.CodVirgula)
                    {
                        // A comma is refused right after a comma or an asterisk. With both an
                        // asterisk and a comma present it is always appended, so "3*789,12"
                        // becomes "3*789,12,". Otherwise it is appended when no comma exists yet
                        // and there is no '.', so "789" becomes "789," and "1.5" is refused.
                        var displayInput = dsp.DisplayInput;

                        if (displayInput.EndsWith(",") ||
                            displayInput.EndsWith("*"))
                        {
                            e.Handled = true;
                            return;
                        }

                        if (displayInput.IndexOf('*') != -1 && displayInput.IndexOf(",") != -1)
                        {
                            if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput(",", dsp.txtDisplayInput);
                            dsp.DisplayInput = dsp.DisplayInput + ",";
                        }
                        else
                        {
                            bool testeVirg = displayInput.IndexOf(',') >= 0;

                            if (testeVirg)
                            {
                                displayInput = displayInput.Remove(displayInput.IndexOf(','), 1);
                            }

                            bool testeVirg2 = (displayInput.IndexOf(',') >= 0 || displayInput.IndexOf(',') > displayInput.IndexOf(':'));

                            displayInput = dsp.DisplayInput;

                            if ((!testeVirg || (displayInput.IndexOf(':') != -1 && !testeVirg2))
                                && dsp.DisplayInput.IndexOf('.') == -1)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput(",", dsp.txtDisplayInput);
                                dsp.DisplayInput = dsp.DisplayInput + ",";
                            }

                        }
                    }
                    else if (keyTemp == bsPdv.Teclado.CodVezes && dsp.DisplayInput.IndexOf("*") == -1)
                    {
                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("*", dsp.txtDisplayInput);
                        dsp.DisplayInput = dsp.DisplayInput + "*";
                    }
                    else
                    {
                        // For a keyboard described as PCAT in text mode, the key is left unhandled
                        // so the text box takes it.
                        if ((dsp.DInputMode == Helpers.Enumerates.DisplayInputMode.Text)
                           && bsPdv.Teclado != null && bsPdv.Teclado.Descricao.Equals("PCAT", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return;
                        }
                    }
                }
            }

            // The caret moves to the end and the key is marked handled.
            dsp.SelectionStart = dsp.DisplayInput.Length;
            e.Handled = true;

        }

        #endregion Logica/Controle do ucDisplay

        #region Logica/Controle Eventos txtDisplay
        /// <summary>
        /// Deletes any selection in the barcode box and swallows arrows and Delete. Every other key
        /// is stored in teclaPress for the following KeyPress, and the caret is moved to the end.
        /// </summary>
        private void PermiteComandoTecla(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            System.Windows.Forms.TextBox tb = sender as System.Windows.Forms.TextBox;

            if (tb.SelectionLength > 0)
            {
                tb.Text = tb.Text.Remove(tb.SelectionStart, tb.SelectionLength);
            }

            // Verifica se a tecla pressionada é uma das listadas abaixo
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Down:
                    e.Handled = true;
                    break;
                case System.Windows.Forms.Keys.Delete:
                    e.Handled = true;
                    break;
                default:
                    teclaPress = e; //Por causa do keyDown
                    break;
            }

            tb.SelectionStart = tb.TextLength;
        }

        /// <summary>
        /// Entry point for scanned codes. Before loading finishes the code only stays in the
        /// display; afterwards it is sold and the display cleared.
        /// </summary>
        public void CodBarraLeitor(string codigo)
        {
            ucDisplayOperador.DisplayInput = codigo;

            if (inicializou)
            {
                EnterBarra(ucDisplayOperador.DisplayInput, 0, 0, false, 0, Auxiliar, false);
                verificouEmb = false;
                ucDisplayOperador.DisplayInput = "";
                ucDisplayOperador.Focus();
            }
        }

        /// <summary>
        /// Reads the tab's couvert, consumption and paga_couvert, calculates both values with
        /// bsComanda and updates their labels and the grand total. With iniciaTela the stored flag
        /// decides whether couvert is paid; otherwise the checkbox state does.
        /// </summary>
        private void calculaCouvertConsumacao(int codComanda, bool pagaCouvert, bool iniciaTela)
        {
            try
            {
                string sql = "select vlrcouvert, vlrconsumacao, paga_couvert from cmtcomandas where codcomanda = '" + codComanda + "'";
                DataTable dt = bsPdv.dbLegacy.GetDataTable(sql);
                decimal vlrCouvert = ((!dt.IsNull()) ? ((dt.Rows.Count > 0) ? dt.GetRowCell<decimal>(0, "vlrcouvert") : 0) : 0);
                decimal vlrConsumacao = ((!dt.IsNull()) ? ((dt.Rows.Count > 0) ? dt.GetRowCell<decimal>(0, "vlrconsumacao") : 0) : 0);
                // With no row the paid flag defaults to true, and with no table it defaults to
                // false.
                bool paga_couvert = ((!dt.IsNull()) ? ((dt.Rows.Count > 0) ? dt.GetRowCell<bool>(0, "paga_couvert") : true) : false);

                // Na abertura da tela observa o campo paga_couvert, depois o chkCouvert
                pagaCouvert = (iniciaTela) ? paga_couvert : pagaCouvert;

                // pagCouvert is set before the labels change, so setting the checkbox off below
                // does not ask for permission in chkCouvert_Unchecked.
                pagCouvert = pagaCouvert;

                // Nothing is recalculated while an auxiliary product is being sold.
                if (!FrmMenuComanda.Auxiliar)
                {
                    lblTotalItens.Visibility = Visibility.Visible;
                    txtTotalItens.Visibility = Visibility.Visible;

                    // Couvert is included in consumption only when that parameter is on and the
                    // tab does not have couvert without consumption.
                    mdValoresCalculo Valores = new mdValoresCalculo(bsPdv.Parametros.UsaConsumacao.ToBool(),
                                                                    (
                                                                        bsPdv.Parametros.IncluiCouvertConsumacao.ToBool()
                                                                     ) ? (!(vlrCouvert > 0 && vlrConsumacao <= 0)) : false,
                                                                    CodComanda, ValorTotalComandaCouvCons);


                    bsComanda.calcularConsumacaoCouvert(Valores);

                    if (Valores.vlrCouvertCalculado > 0)
                    {
                        if (Valores.vlrConsumacaoCalculado > 0)
                        {
                            // Couvert
                            exibirInfoCouvertConsumacao(FrmMenuComanda.str_Couvert, lblCouvert, Valores.vlrCouvertCalculado, txtTotalCouvert, true, pagaCouvert);

                            // Consumacao
                            exibirInfoCouvertConsumacao(FrmMenuComanda.str_Consumacao, lblConsumacao, Valores.vlrConsumacaoCalculado, txtTotalConsumacao, false, false);
                        }
                        else
                        {
                            // Couvert
                            exibirInfoCouvertConsumacao(FrmMenuComanda.str_Couvert, lblCouvert, Valores.vlrCouvertCalculado, txtTotalCouvert, true, pagaCouvert);

                            // Consumacao
                            exibirInfoCouvertConsumacao(null, lblConsumacao, 0, txtTotalConsumacao, false, false);

                        }
                    }
                    else
                    {
                        if (Valores.vlrConsumacaoCalculado > 0)
                        {
                            // Consumacao
                            exibirInfoCouvertConsumacao(FrmMenuComanda.str_Consumacao, lblConsumacao, Valores.vlrConsumacaoCalculado, txtTotalConsumacao, false, false);

                            // Couvert
                            exibirInfoCouvertConsumacao(null, lblCouvert, 0, txtTotalCouvert, true, pagaCouvert);

                        }
                        else
                        {
                            // Couvert
                            exibirInfoCouvertConsumacao(null, lblCouvert, 0, txtTotalCouvert, true, pagaCouvert);

                            // Consumacao
                            exibirInfoCouvertConsumacao(null, lblConsumacao, 0, txtTotalConsumacao, false, false);

                        }
                    }

                    // For example, items of 80.00 with a paid couvert of 10.00 and no consumption
                    // give 90.00; with the checkbox off the total is 80.00.
                    decimal TotalComanda = (ValorTotalComanda + ((pagaCouvert) ? Valores.vlrCouvertCalculado : 0) + Valores.vlrConsumacaoCalculado).ToDecimal(2);
                    txtTotalComanda.Text = TotalComanda.ToString("###,###,##0.00");
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("Erro ao consultar valores da cmtcomanda excecao: " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the label when text is given and the value when above zero. For the couvert row,
        /// the checkbox follows the value's visibility, and white or red text shows whether couvert
        /// is paid; changing IsChecked raises the Checked or Unchecked handler.
        /// </summary>
        private void exibirInfoCouvertConsumacao(string texto, TextBlock lTexto, decimal vlr, TextBlock lValor, bool chkVisivel, bool chkChecked)
        {
            // Texto
            lTexto.Visibility = (!string.IsNullOrEmpty(texto)) ? Visibility.Visible : Visibility.Collapsed;

            if (lTexto.Visibility == Visibility.Visible)
            {
                lTexto.Text = texto + ":";
            }

            // Valor
            lValor.Visibility = (vlr > 0) ? Visibility.Visible : Visibility.Collapsed;

            if (lValor.Visibility == Visibility.Visible)
            {
                lValor.Text = vlr.ToString("#,##0.00");
            }

            if (chkVisivel)
            {
                chkCouvert.Visibility = lValor.Visibility;

                if (chkChecked)
                {
                    chkCouvert.IsChecked = true;
                    lTexto.Foreground = Brushes.White;
                    lValor.Foreground = Brushes.White;
                }
                else
                {
                    chkCouvert.IsChecked = false;
                    lTexto.Foreground = Brushes.Red;
                    lValor.Foreground = Brushes.Red;
                }
            }
        }

        /// <summary>
        /// Fills ListaVirtualComanda and ListaComanda from the tab's stored rows, with main rows
        /// (auxiliar false) and auxiliary rows (auxiliar true) loaded in separate calls. A row
        /// whose product is not found is reported and gets no ListaComanda entry, and its
        /// ListaVirtualComanda entry is removed again.
        /// </summary>
        private void CarregaItens(DataTable itens, bool auxiliar)
        {
            // Every row here passes the product search, because this flag is only ever set false.
            bool verificaProdEmbalagem = false;

            if (itens != null && itens.Rows.Count > 0)
            {
                if (!auxiliar)
                    bsPdv.ExibirTelaProcesso("Aguarde", new List<string>() { "Carregando itens." });
                else
                    bsPdv.ExibirTelaProcesso("Aguarde", new List<string>() { "Carregando itens auxiliares." });

                foreach (DataRow row in itens.Rows)
                {
                    dadosCmd = new DadosComanda();

                    int posicaoAux = -1;
                    string CodBarraEmbalagem = "";

                    int idItemComanda = row["ID"].ToInt32();
                    string codBarra = row["CODBARRA"].AsString();
                    int codVendedorSys = row["CODVENDEDOR"].ToInt32();
                    DateTime data = row["DATA"].ToDateTime();
                    int nrTerminal = row["TERMINAL"].ToInt32();
                    int status = row["STATUS"].ToInt32();
                    decimal qtde = row["QTDE"].ToDecimal();
                    decimal VlrTotal = row["VLRTOTAL"].ToDecimal();
                    // HORA is parsed as a time span and kept as a DateTime with that time of day,
                    // so "14:30:00" gives 14:30 on day one. It is used for display and for
                    // ordering auxiliary rows.
                    TimeSpan horaTimespan = TimeSpan.Parse(row["HORA"].AsString());
                    DateTime Hora = new DateTime(horaTimespan.Ticks);
                    decimal precoVenda = row["PRECOVENDA"].ToDecimal();
                    int lugarMesa = row["LUGARMESA"].ToInt32();
                    int codMontagem = row["IDMONTAGEM"].ToInt32();
                    string justCancelamento = row["MOTIVO_CANCELAMENTO"].AsString();
                    int idEmb = row["IDEMBALAGEM"].ToInt32();
                    // Main rows carry their parent package group, and the last nonzero one becomes
                    // idEmbPai so new packages continue the numbering.
                    int codEmbPai = (!auxiliar) ? row["ID_EMBALAGEM_PAI"].ToInt32() : 0; // Não utiliza o idEmbalagemPai para auxiliar
                    if (codEmbPai > 0) idEmbPai = codEmbPai;
                    string obs = row["OBS"].ToString();

                    bool apenasComandaTeste = bsPdv.Parametros.ItensAuxiliaresAposGeradores.ToBool();

                    if (!auxiliar)
                    {
                        int pessoas = row["NRPESSOAS"].ToInt32();
                        int idpdv = row["IDPDV"].ToInt32();
                        DateTime dtMovto = row["DTMOVTO"].ToDateTime();

                        CodBarraEmbalagem = row["CODBARRA_EMBALAGEM"].AsString();

                        dadosCmd = new DadosComanda(idItemComanda, CodComanda, codBarra,
                                                    codVendedorSys, data, nrTerminal,
                                                    status, qtde, VlrTotal,
                                                    Hora, precoVenda, lugarMesa,
                                                    dtMovto, codMontagem, pessoas, idpdv,
                                                    justCancelamento, idEmb, CodBarraEmbalagem, idEmbPai, obs);

                        // With this parameter, main rows are appended and auxiliary rows are
                        // inserted before the first entry with a later time. For example, main
                        // rows at 10:00 and 10:30 and an auxiliary at 10:15 put the auxiliary at
                        // position 1.
                        if (apenasComandaTeste)
                        {
                            FrmMenuComanda.ListaVirtualComanda.Add(dadosCmd);
                        }

                    }
                    else
                    {
                        dadosCmd = new DadosComanda(idItemComanda, CodComanda, codBarra,
                                                    codVendedorSys, data, nrTerminal,
                                                    status, qtde, VlrTotal,
                                                    Hora, precoVenda, lugarMesa,
                                                    codMontagem, justCancelamento, idEmb, codEmbPai);

                        // Insere os itens auxiliares na ordem do horario de venda
                        if (apenasComandaTeste)
                        {
                            // posicaoAux is reused below to put the Produto at the same place in
                            // ListaComanda, keeping both lists aligned.
                            DadosComanda dadosTeste = FrmMenuComanda.ListaVirtualComanda.Where(x => x.hora > Hora).FirstOrDefault();

                            if (dadosTeste == null)
                            {
                                FrmMenuComanda.ListaVirtualComanda.Add(dadosCmd);
                            }
                            else
                            {
                                posicaoAux = FrmMenuComanda.ListaVirtualComanda.IndexOf(dadosTeste);
                                FrmMenuComanda.ListaVirtualComanda.Insert(posicaoAux, dadosCmd);
                            }


                        }
                    }

                    // Without the parameter, every row is appended in table order.
                    if (!apenasComandaTeste)
                    {
                        FrmMenuComanda.ListaVirtualComanda.Add(dadosCmd);
                    }

                    Produto prod = new Produto();
                    try
                    {
                        if (qtde != 0)
                        {
                            bsBusca.QtdeVendaBusca = qtde;
                        }
                    }
                    catch
                    {
                        bsBusca.QtdeVendaBusca = 0;
                    }
                    prod.produto.QtdeVenda = qtde;
                    bsBusca.PdvOnline = false;
                    bsBusca.QtdeDigitoBalanca = bsPdv.Parametros.NumDigitoBalanca;
                    bsBusca.PermiteInativo = false;

                    // A row outside any package clears the package barcode.
                    if (idEmb == 0)
                    {
                        CodBarraEmbalagem = "";
                        verificaProdEmbalagem = false;
                    }

                    if (!verificaProdEmbalagem)
                    {
                        if (bsBusca.TentaBuscar(codBarra, ref prod.produto, false))
                        {
                            prod.idPdvVendaCfItem = idItemComanda;
                            prod.CodVendedor = codVendedorSys;

                            prod.IdMontagem = codMontagem;
                            prod.produto.CodMontagem = codMontagem;
                            if (!auxiliar)
                            {
                                prod.produto.CodBarraEmbal = CodBarraEmbalagem;
                            }
                            prod.IdEmbalagem = idEmb;
                            prod.IdEmbalagemPai = codEmbPai;
                            prod.ObsItemVenda = obs;

                            try
                            {
                                // The vendor name comes from the local vendor table, and a failure
                                // only shows the server error.
                                var vendedor = FrmMenuComanda.BuscarVendedorLocal(codVendedorSys);

                                prod.CodVendedor = vendedor.CodVendedor;
                                prod.NomeVendedor = vendedor.Nome;

                            }catch { FrmMenuComanda.ExibirErroServComanda(); }

                            bool acao = qtde.ToDecimal() > 0;
                            // The stored price is passed to AnalisaProduto so the row keeps its
                            // sale price.
                            FNC.AnalisaProduto(ref prod.produto, codBarra, precoVenda, false, acao, false, true);

                            if (posicaoAux == -1 || !auxiliar)
                                FrmMenuComanda.ListaComanda.Add(prod);
                            else
                                FrmMenuComanda.ListaComanda.Insert(posicaoAux, prod);

                        }
                        else
                        {
                            // A product not found is reported, and its DadosComanda entry is
                            // removed again so both lists stay the same length.
                            bsPdv.ExibirTelaMsg(new List<string>() { (codBarra == null ? "null" : codBarra), bsBusca.UltimaMensagem});
                            bsBusca.UltimaMensagem = "";
                            FrmMenuComanda.ListaVirtualComanda.Remove(dadosCmd);
                        }
                    }
                }

            }

            // Refreshes with vendeItem false so the auxiliary-without-main question can appear on
            // open. IndiceListaOnLoad ends up as the count after both passes.
            AtualizaListComanda(false);
            bsPdv.FechaTelaProcesso();
            IndiceListaOnLoad = FrmMenuComanda.ListaComanda.Count;
        }

        /// <summary>
        /// Adds the value rounded to 2 decimals to the item total and the unrounded value to the
        /// couvert/consumption base, skipping the complement barcodes. Math.Round on a decimal
        /// rounds a midpoint to the even digit, so 10.005 adds 10.00.
        /// </summary>
        public void TotalPagarAdd(decimal Valor,string codBarra, int idProd)
        {
            try
            {
                ValorTotalComanda += Math.Round(Valor, 2);

                if (codBarra != bsPdv.Parametros.CodBarraComplConsumacao && codBarra != bsPdv.Parametros.CodBarraComplCouvert)
                {
                    ValorTotalComandaCouvCons += Valor;
                }
            }
            catch
            {
                FNC.GravaLogAviso("Erro : public void TotalPagarAdd(decimal Valor)");
            }
        }

        /// <summary>
        /// Dispatches the key stored in keyEventArgs. Sets handled for Escape, R (after loading),
        /// discount, add item, assembly, vendor and Tab.
        /// </summary>
        public void ComandosTela(out bool handled)
        {
            handled = false;

            // Enter sells the typed text and then clears the display and the package check flag.
            if (keyEventArgs.Key == Key.Return || keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (inicializou)
                {
                    EnterBarra(ucDisplayOperador.DisplayInput, 0, 0, false, 0, Auxiliar, false);
                    verificouEmb = false;
                    ucDisplayOperador.DisplayInput = "";
                    ucDisplayOperador.Focus();
                }
            }
            else if (keyEventArgs.Key == Key.Escape || keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                // Escape blocks input during its prompts. If auxiliary rows remain with no main
                // item, the operator either cancels them and closes or stays to add a main item;
                // otherwise DialogResult false closes the window and triggers remote printing.
                FNC.BlockInput(true);

                if (inicializou)
                {
                    if (!FrmMenuComanda.CmdPossuiProdGeraAux(CodComanda) && itemSourceAuxiliar.Count > 0 && !itensAuxCancelados)
                    {
                        if (bsPdv.ExibirTelaPergunta("Atenção", FrmMenuComanda.nome + " " +  FrmMenuComanda.codigoComanda + "\n possui itens auxiliares," +
                                                        "\n porém não possui item principal. \n Deseja cancelar os itens auxiliares? ", true))
                        {
                            CancelaItemAuxiliarSemPrincipal(FrmMenuComanda.codigoComanda, itemSourceAuxiliar.Count);
                            for (int x = 0; x < FrmMenuComanda.ListaComanda.Count; ++x)
                            {
                                if (FrmMenuComanda.ListaComanda[x].produto.ProdAuxiliar)
                                {
                                    FrmMenuComanda.ListaComanda[x].Inativo = true;
                                    FrmMenuComanda.ListaComanda[x].idPdvVendaCfItem = -1;
                                }
                            }
                            DialogResult = false;
                        }
                        else
                        {
                            FNC.BlockInput(false);
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Insira um item principal" });
                        }
                    }
                    else
                    {                        
                            DialogResult = false;                        
                    }
                }

                FNC.BlockInput(false);
                handled = true;
            }
            else if (keyEventArgs.Key == Key.R)
            {
                FNC.BlockInput(true);

                if (inicializou)
                {
                    FNC.BlockInput(false);
                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja reimprimir os itens do pedido?", true))
                    {
                        FNC.BlockInput(true);

                        if (!IdsImpRemota.IsNullOrEmpty())
                        {
                            _reimpressao = false;
                            FNC.BlockInput(false);
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>()
                                { "Foi inseridos itens novos, que ainda nao foram impressos, Pressione ESC para registrar na comanda." });
                        }
                        else
                        {
                            for (int x = 0; x < FrmMenuComanda.ListaComanda.Count; ++x)
                            {
                                if (FrmMenuComanda.ListaComanda[x].Inativo)
                                    continue;

                                IdsImpRemota.Add(x);
                            }

                            _reimpressao = true;
                            DialogResult = false;
                        }
                    }
                    else
                    {
                        _reimpressao = false;
                    }
               
                    FNC.BlockInput(false);
                    handled = true;
                }
            }
            else if (keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodAdicionaObsProduto.Value))
            {
                PDV.BL.Status.EmProcessoObs = true;

                if (lstVenda.Items.Count > 0)
                {
                    lstVenda.Focus();
                    FocoListaFuncao();
                }
            }
            else if (keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodCancProduto.Value))
            {
                PDV.BL.Status.EmProcessoCancelamento = true;

                if (lstVenda.Items.Count > 0)
                {
                    // Verifica se existe item ativo na lista
                    int countCancelados = 0;
                    for (int x = 0; x < FrmMenuComanda.ListaComanda.Count; ++x)
                    {
                        if (FrmMenuComanda.ListaComanda[x].Inativo)
                            ++countCancelados;
                    }
                    if ((countCancelados) < FrmMenuComanda.ListaComanda.Count)
                    {
                        lstVenda.Focus();
                        FocoListaFuncao();
                    }
                    else
                    {
                        PDV.BL.Status.EmProcessoCancelamento = false;
                    }

                }
            }
            else if (keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodDesconto.Value))
            {
                if (!Auxiliar)
                {
                    PDV.BL.Status.EmProcessoDesconto = true;
                    DescontoComanda();
                    handled = true;
                }else
                {
                    PDV.BL.Status.EmProcessoDesconto = false;
                }

            }
   
            else if (keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodAdicionaProduto.Value))
            {
                AdicionarItem();
                verificouEmb = false;
                handled = true;
            }
            else if (keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodMontagem.Value))
            {
                MontaItem(Auxiliar);
                handled = true;
            }
            else if (keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSolicitaVendedor.Value))
            {
                PedeVendedorComanda();
                handled = true;
            }
            else if (keyEventArgs.Key == Key.Tab)
            {
                if (chkCouvert.Visibility == this.Visibility)
                {
                    if (!chkCouvert.IsFocused)
                        chkCouvert.Focus();
                    else
                    {
                        ucDisplayOperador.Focus();
                    }
                }
                handled = true;

            }


        }

        /// <summary>
        /// Takes over GBL.TelaOwner and labels the shortcut keys. It then loads the main rows, sets
        /// the insertion point and loads the auxiliary rows, and finally shows couvert, discount
        /// and partial payments before input is enabled.
        /// </summary>
        private void frmComanda_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmComanda;

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.CarregaBarraInfo(grdBarraInfo);

            ucDisplayOperador.Focus();
            ucDisplayOperador.LayoutInputBarra();

            // A shortcut label is left empty when the tested key's name is longer than one
            // character, for example "F3" or "D5". Only letter keys are shown, while the discount
            // label is always filled.
            txtAdicItem.Text = ConverteTeclas(bsPdv.Teclado.CodAlterPDV.Value).ToString().Length > 1 ?
                                            "" : ConverteTeclas(bsPdv.Teclado.CodAdicionaProduto.Value).ToString();
            txtObsItem.Text = ConverteTeclas(bsPdv.Teclado.CodAdicionaObsProduto.Value).ToString().Length > 1 ?
                                            "" : ConverteTeclas(bsPdv.Teclado.CodAdicionaObsProduto.Value).ToString();
            txtRemoveItem.Text = ConverteTeclas(bsPdv.Teclado.CodCancProduto.Value).ToString().Length > 1 ?
                                            "" : ConverteTeclas(bsPdv.Teclado.CodCancProduto.Value).ToString();
            txtMontItem.Text = ConverteTeclas(bsPdv.Teclado.CodMontagem.Value).ToString().Length > 1 ?
                                            "" : ConverteTeclas(bsPdv.Teclado.CodMontagem.Value).ToString();

            txtDesconto.Text = ConverteTeclas(bsPdv.Teclado.CodDesconto.Value).ToString();

            // With a table, both numbers show plainly; otherwise the tab number is padded to five
            // digits, for example 42 as "00042".
            if (CodMesa > 0)
            {
                lblMesa.Text = "Comanda: " + CodComanda.ToString();
                lblNumeroMesa.Text = "Mesa: " + CodMesa.ToString();
            }
            else
            {
                lblMesa.Text = "Comanda: " + string.Format("{0:00000}", CodComanda);
                lblNumeroMesa.Text = "";
            }

            // The shared lists are recreated so no rows from a previous window remain.
            indiceProdAux = 0;

            FrmMenuComanda.ListaVirtualComanda = new List<DadosComanda>();
            FrmMenuComanda.ListaComanda = new List<Produto>();
            CarregaItens(frmComanda.ItensComanda, false);
            // After the main pass the count equals the number of main rows, so new main items are
            // inserted before the auxiliary rows loaded next.
            indiceProdAux = FrmMenuComanda.ListaComanda.Count;
            CarregaItens(frmComanda.ItensComandaAux, true);
            carregouItens = true;

            if (bsPdv.Parametros.CodBarraComplCouvert != "" || bsPdv.Parametros.UsaConsumacao == 1)
            {
                // Passa o true para que o processo observe o campo paga_couvert da tabela cmtcomandas
                calculaCouvertConsumacao(CodComanda, true, true);
            }

            // Exibe o desconto ateh aqui.
            decimal valor = 0;
            // The stored discount value is shown, labelled as a pre-discount when the flag is set.
            bool comanda = getPreDescontoComanda(CodComanda, ref valor);
            mostraDesconto(getDescontoComanda(CodComanda, true), comanda);

            // Input is enabled only now, after the lists exist.
            inicializou = true;

            // Exibe total de baixa da comanda
            string sql = "\tSelect\tisnull(sum(vlrformapgto), 0) as ValorBaixa   " +
                         "\tfrom\tcmtcomandavda_formapgto_parcial " +
                         "\twhere\tstatus = 1                      " +
                         "\tand\t\tcodcomanda = " + CodComanda;
            DataTable dt = bsPdv.dbLegacy.GetDataTable(sql);

            decimal vlr = 0.0m;

            foreach (DataRow row in dt.Rows)
            {
                vlr += row["ValorBaixa"].ToDecimal();
            }

            txtBaixaParcial.Text = vlr.ToString("###,##0.00");

        }

        /// <summary>
        /// KeyDown first passes through the global handler, then stores the key through
        /// txtDisplayInput_KeyDown so ComandosTela reads the current key.
        /// </summary>
        private void frmComanda_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.KeyDownTela(sender, e);
            txtDisplayInput_KeyDown(sender, e);

            bool handled;
            ComandosTela(out handled);
            if (handled)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Restores ownership, stores the couvert choice and builds remote prints. Rows queued in
        /// IdsImpRemota and active go to the sale print, and rows with TAG -1 loaded before this
        /// window opened go to the cancellation print with their database ID. Errors are logged and
        /// the window still closes.
        /// </summary>
        private void frmComanda_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
           try
           {
                if (chkCouvert.Visibility == Visibility.Visible) gravarPagaCouvert();

                if (bsPdv.Pdv.MesaImprimeRemoto && FrmMenuComanda.ListaComanda.Count != 0)
                {
                    bsPdv.ExibirTelaProcesso("Aguarde", new List<string>() { "Gerando pacotes de " + ((_reimpressao) ? "reimpressão" : "impressão") + " remota..." });

                    // The converted list has one entry per ListaComanda row, so it is read with
                    // the same positions as IdsImpRemota.
                    List<Draberix.Solus.Prod> watchListF = PDV.Classes.ImpressaoRemota.ConverterProduto(FrmMenuComanda.ListaComanda, false);

                    List<Draberix.Solus.Prod> watchListVenda = new List<Draberix.Solus.Prod>();

                    // Separa os itens para serem cancelados
                    List<Draberix.Solus.Prod> watchListCancelados = new List<Draberix.Solus.Prod>();

                    for (int x = 0; x < FrmMenuComanda.ListaComanda.Count; ++x)
                    {
                        if (!IdsImpRemota.IsNullOrEmpty() && watchListF[x].Ativo && IdsImpRemota.Contains(x))
                        {
                            watchListVenda.Add(watchListF[x]);
                        }
                        else if (watchListF[x].TAG == -1 && x < IndiceListaOnLoad)
                        {
                            watchListF[x].TAG = FrmMenuComanda.ListaVirtualComanda[x].ID;
                            watchListF[x].idRef = watchListF[x].TAG;

                            watchListCancelados.Add(watchListF[x]);
                        }
                    }

                    string mensg = ((_reimpressao) ? "REIMP. " : "")  +  "Mesa";
                    // The queue and reprint flag are cleared before printing, so a later close
                    // does not print the same rows again.
                    IdsImpRemota.Clear();
                    _reimpressao = false;

                    if (watchListVenda.Count != 0)
                    {
                        string numeroComanda = "";
                        // With a table, the print is addressed to the table and labelled with the
                        // tab number; otherwise it is addressed to the tab with an empty label.
                        if (CodMesa > 0)
                        {
                            numeroComanda = "Comanda : " + CodComanda.ToString();

                            PDV.Classes.ImpressaoRemota.Venda(mensg,
                                                              CodMesa, 
                                                              numeroComanda,
                                                              watchListVenda, true);
                        }
                        else
                        {
                            PDV.Classes.ImpressaoRemota.Venda(mensg, 
                                                              CodComanda, 
                                                              numeroComanda, 
                                                              watchListVenda, true);
                        }

                    }

                    // Roda impressao de cancelamento remoto caso exista algum item a ser cancelado
                    if (watchListCancelados.Count != 0)
                    {

                        // Cancellations go to remote printing and are also printed through
                        // GeraImpressao, with vendor code 0 and an empty name when no vendor was
                        // chosen.
                        if (_vendedorLegacy.IsNull())
                            PDV.Classes.ImpressaoRemota.Cancelamento(CodComanda, 0, "", watchListCancelados, false);
                        else
                            PDV.Classes.ImpressaoRemota.Cancelamento(CodComanda, _vendedorLegacy.CodVendedor, _vendedorLegacy.Nome,
                                                                     watchListCancelados, false);

                        Draberix.Srv.Imp.PctOrigem origem = new Draberix.Srv.Imp.PctOrigem();
                        FrmMenuComanda.DefinirOrigem(ref origem);
                        origem.PontoVenda = "PDV";
                        origem.Codigo = CodComanda;

                        LayoutCancelamento layout = new LayoutCancelamento();
                        layout.Pacote = new Draberix.Srv.Imp.PctCancelamento();
                        layout.Pacote.CodVendedor = (_vendedorLegacy.IsNull()) ? 0 : _vendedorLegacy.CodVendedor;
                        layout.Pacote.NomeVendedor = (_vendedorLegacy.IsNull()) ? "" : _vendedorLegacy.Nome;
                        layout.Pacote.Comanda = CodComanda;
                        layout.Pacote.Items = watchListCancelados;
                        layout.Pacote.DhAtual = DateTime.Now;

                        //Personalizando Pacote no import
                        layout.Pacote.pesquisarImp_Remota = true;
                        layout.Pacote.Origem = origem;

                        layout.NumAvanco = 5;
                        layout.TituloCabecalho = FrmMenuComanda.nome;

                        layout.TituloVendedor = bsPdv.Pdv.UsaMesa ? "Garcon" : "Vendedor";
                        
                        PDV.BL.Classes.GeraImpressao genImp = new PDV.BL.Classes.GeraImpressao(bsPdv.dbLegacyComanda, bsPdv.DUALBLO.It_ecnf, false);
                        genImp.Cancelamento(layout);
                    }

                    GBL.TelaOwner = TelaOwnerFocus;
                    bsPdv.FechaTelaProcesso();
                }
            }
            catch (Exception ex)
            {
                _reimpressao = false;
                FNC.GravaLogAviso(ex.Message);
            }

        }

        /// <summary>
        /// Mouse activity resets the screen-saver counter.
        /// </summary>
        private void frmComanda_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmComanda_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

        }

        /// <summary>
        /// Se ocorre uma ação de cancelamento ou observação, esta tela verifica se o item da lista foi selecionado para efetivar
        /// a operação. Impedindo o usuário de desmarcar um item ao realizar ação de cancelar ou observação.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstVenda_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (EmFuncao())
            {
                e.Handled = true;
            }
            else
            {
                lstVenda.SelectedIndex = -1;
                ucDisplayOperador.Focus();
            }
        }
        #endregion Logica/Controle Eventos txtDisplay

        #region Logica/Controle Eventos Prop. ListaVenda

        /// <summary>
        /// In the list, Enter finishes the pending observation or cancellation on the selected row,
        /// and Escape clears all three modes. Pressing the observation or cancel key again asks for
        /// an item number instead; each case returns focus to the display.
        /// </summary>
        private void lstVenda_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (PDV.BL.Status.EmProcessoObs)
                {
                    ExibirFuncao(true);
                    e.Handled = true;
                    VoltaFocoUc();
                }
                else if (PDV.BL.Status.EmProcessoCancelamento)
                {
                    ExibirFuncao(true);
                    e.Handled = true;
                    VoltaFocoUc();
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                e.Handled = true;

                PDV.BL.Status.EmProcessoObs = false;
                PDV.BL.Status.EmProcessoDesconto = false;
                PDV.BL.Status.EmProcessoCancelamento = false;
                VoltaFocoUc();
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodAdicionaObsProduto.Value))
            {
                if (PDV.BL.Status.EmProcessoObs)
                {
                    ExibirFuncao(false);
                    e.Handled = true;
                    VoltaFocoUc();
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodCancProduto.Value))
            {
                if (PDV.BL.Status.EmProcessoCancelamento)
                {
                    ExibirFuncao(false);
                    e.Handled = true;
                    VoltaFocoUc();
                }
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodDescontoItem.Value))
            {
                if (!Auxiliar)
                {
                    if (PDV.BL.Status.EmProcessoDesconto)
                    {
                        e.Handled = true;
                        VoltaFocoUc();
                    }
                }
            }
            // Itens adicionais estavam sendo pulados na remoção/adição de observações do item de venda
            else if (e.Key == Key.Tab)
            {
                ucDisplayOperador.Focus();
                lstVenda.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Focusing the display drops the list selection.
        /// </summary>
        private void UcDisplay_GotFocus(object sender, RoutedEventArgs e)
        {
            lstVenda.SelectedIndex = -1;
        }

        #endregion Logica/Controle Eventos Prop. ListaVenda

        #region Output / Input de Dados

        /// <summary>
        /// Stores every key for ComandosTela and ExibirDigito, and keeps Tab on the display.
        /// </summary>
        private void txtDisplayInput_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            keyEventArgs = e;

            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                ucDisplayOperador.Focus();
            }
        }

        /// <summary>
        /// On the reduced keypad, the configured delay for a PS/2 reader blocks the UI thread for
        /// that many milliseconds before the key is stored.
        /// </summary>
        private void txtDisplayInputBarra_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                {
                    System.Threading.Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                }
            }

            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            PermiteComandoTecla(sender, e);
        }

        /// <summary>
        /// Replays the stored key as a WPF event, applies it to the display and runs the key
        /// commands. Characters for which ToNumericString().IsNumber() is false are marked handled.
        /// </summary>
        private void txtDisplayInputBarra_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            AdicionarKey(sender);
            ExibirDigito(ucDisplayOperador, keyEventArgs, true, 0);
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                {
                    System.Threading.Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                }
            }

            bool handled;
            ComandosTela(out handled);
            if (handled)
            {
                e.Handled = true;
            }

            if (!e.KeyChar.ToString().ToNumericString().IsNumber()) e.Handled = true;
        }
        #endregion Output / Input de Dados

        #region Button(CheckBox)
        /// <summary>
        /// Checking the box recalculates the total with couvert paid.
        /// </summary>
        private void chkCouvert_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                calculaCouvertConsumacao(CodComanda, true, false);
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso("Erro ao calcular couvert consumação. exceção : " + ex.Message);
            }
        }

        /// <summary>
        /// Unchecking needs management permission while couvert is being paid. A refusal checks the
        /// box again, which raises Checked and recalculates with couvert.
        /// </summary>
        private void chkCouvert_Unchecked(object sender, RoutedEventArgs e)
        {
            try{
                if (pagCouvert)
                {
                    bool resultado = bsPdv.ExibirTelaPermissaoOperador("Remover Couvert", TipoAcessoOperador.permite_acesso_gerencia, true, true);

                    if (resultado)
                        calculaCouvertConsumacao(CodComanda, false, false);
                    else
                        chkCouvert.IsChecked = true;

                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso("Erro ao calcular couvert consumação. exceção : " + ex.Message);
            }
        }
        #endregion Button(CheckBox)

        #region Override Methods

        // Controle de tela de descanso
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // Key up and key down both reset the screen-saver counter and go through
            // GBL.PreviewKeyDown before the base handler.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyUp(e);
        }
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyDown(e);
        }

        #endregion Override Methods
    }
}
