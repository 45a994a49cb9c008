/*
 * A WPF dialog that lists sales orders with status AB or MD, either every such order of one
 * customer or a single order chosen by code, and lets the operator mark which ones to import into
 * the current sale. On load it takes over GBL.TelaOwner, fills Pedidos from the database once,
 * pre-marks the codes in codPedidoChecados and binds the list to the grid. Checkboxes, Space, M
 * and D all change Pedido.Importa and then call CalcularPedidosMarcados, which refreshes the
 * subtotal, total and counter fields. Enter runs ConfirmarImportacao, which asks for confirmation
 * and re-reads each marked order's status. Only then does it copy the marked orders into
 * bsPdv.VendaPdv and close with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using System.ComponentModel;
using PDV.BL;
using Draberix.Framework.Core;

namespace PDV.UI.Forms
{
    public partial class FrmPedidoVenda : Window
    {
        #region [ Variáveis Locais ]
        /// <summary>
        /// Holds the grid row that was selected before the Space handler rebinds the grid, so the
        /// selection can be put back afterwards.
        /// </summary>
        int index = 0;
        /// <summary>
        /// Backing field for VlrSubTotalPedidosMarcados. Write it through the property so that
        /// txtSubTotalPedidos stays in step.
        /// </summary>
        decimal valorSubTotalPedidosMarcados = 0;
        decimal valorTotalPedidosMarcados = 0;
        /// <summary>
        /// When greater than zero, orders are loaded by customer. Otherwise PreencherListaPedidos
        /// loads by codPedidoChecados[0].
        /// </summary>
        private int codCliente;

        /// <summary>
        /// Array co os códigos dos pedidos que deseja listar os itens
        /// </summary>
        private int[] codPedidoChecados;

        /// <summary>
        /// Controle do foco de tela, deixa a tela do pedido de venda sempre com o OwnerFocus da tela da venda genérica.
        /// </summary>
        public Window TelaOwnerFocus;

        /// <summary>
        /// Controle para lançar F4 Baixar Pedidos assim que importar o primeiro pedido em tela
        /// </summary>
        public bool lancaFinPedido = false;

        /// <summary>
        /// Stays null until PreencherListaPedidos builds it. After that the same list backs the
        /// grid, and its Importa flags carry the operator's marks.
        /// </summary>
        public List<Pedido> Pedidos { get; set; }

        /// <summary>
        /// Each assignment also writes the value to txtSubTotalPedidos with bsPdv.SYS_NUM_DEC_VLR
        /// decimals. As a result, every += step in CalcularPedidosMarcados reformats the text box.
        /// </summary>
        public decimal VlrSubTotalPedidosMarcados { 
            get => valorSubTotalPedidosMarcados;
            set
            {
                valorSubTotalPedidosMarcados = value;
                txtSubTotalPedidos.Text = value.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR);
            }
        }

        public decimal VlrTotalPedidosMarcados
        {
            get => valorTotalPedidosMarcados;
            set
            {
                valorTotalPedidosMarcados = value;
                txtTotalPedidos.Text = value.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR);
            }
        }

        /// <summary>
        /// Counts the orders whose Importa flag is set. It returns 0 before the list exists.
        /// </summary>
        public int PedidosSelecionados
        { 
            get
            {
                if (Pedidos != null)
                    return Pedidos.FindAll(p => p.Importa).Count;
                else 
                    return 0;
            } 
        }

        public int TotalPedidos
        {
            get
            {
                if (Pedidos != null)
                    return Pedidos.Count;
                else 
                    return 0;
            }
        }
        #endregion

        #region [ Construtores ]
        public FrmPedidoVenda()
        {
            InitializeComponent();
        }

        public FrmPedidoVenda(int codCliente)
        {
            InitializeComponent();
            this.codCliente = codCliente;
        }

        /// <summary>
        /// codPedidoChecados holds the order codes to pre-mark. When codCliente is 0, its first
        /// element also picks the single order to load.
        /// </summary>
        public FrmPedidoVenda(int codCliente, int[] codPedidoChecados)
        {
            InitializeComponent();
            this.codCliente = codCliente;
            this.codPedidoChecados = codPedidoChecados;
        }
        #endregion

        #region [ Métodos ]

        /// <summary>
        /// Reads STATUS for each order in turn and stops at the first one that is not AB, so it
        /// returns true only when all are AB. For example, statuses AB, MD, AB stop at the second
        /// order and give false. An empty list also gives false, because x starts false and the
        /// loop never runs.
        /// </summary>
        private bool StatusPedido(List<Pedido> codigoPedidos)
        {
            bool x = false;
            try
            {
                for (int i = 0; i < codigoPedidos.Count(); i++)
                {

                    string SQL2 = "SELECT STATUS  FROM PEDIDO WHERE CODPEDIDO = " + codigoPedidos[i].CodPedido.ToString();
                    DataTable dt = bsPdv.dbLegacy.GetDataTable(SQL2);
                    // If an order has no row, Rows[0] throws and the catch below turns that into
                    // false.
                    x = dt.Rows[0]["STATUS"].ToString() == "AB";

                    if (!x)
                        break;

                }
                return x;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Loads orders into Pedidos, marks the pre-selected ones and binds the grid. If nothing
        /// qualifies, it shows a message and closes the dialog as cancelled.
        /// </summary>
        private void PreencherListaPedidos()
        {
            try
            {
                // Loading happens only once, so a later call keeps the existing list and its
                // marks.
                if (Pedidos != null)
                    return;
                Pedidos = new List<Pedido>();

                // Collects the customer's orders that have at least one PEDIDOFORMAPGTO row. The
                // loop below uses this set to drop orders with no negotiated payment forms.
                string sql = "SELECT DISTINCT F.CODPEDIDO FROM PEDIDOFORMAPGTO F INNER JOIN PEDIDO P ON P.CODPEDIDO = F.CODPEDIDO " +
                             "WHERE P.CODCLI = " + codCliente.ToString();

                DataTable dt = bsPdv.dbLegacy.GetDataTable(sql);

                List<int> pedidos_com_formapgto = new List<int>();

                foreach (DataRow r in dt.Rows)
                {
                    pedidos_com_formapgto.Add(r["CODPEDIDO"].ToInt32());
                }

                string sqlPed = "";

                // Both queries return the same columns. DATAHORA joins DTEMISSAO with HREMISSAO,
                // and a null result becomes 1900-01-01. ORDER BY 1 sorts by RAZAOSOCIAL.
                if (codCliente > 0)
                {
                    ///Buscando os dados de formas de pagto do cliente.
                    sqlPed = "SELECT CLI.RAZAOSOCIAL, " +
                        "PED.CODPEDIDO, " +
                        "PED.STATUS, " +
                        "isnull(DATEADD(day, DATEDIFF(day,'19000101',DTEMISSAO), CAST(HREMISSAO AS DATETIME2(7))),cast('01-01-1900' as datetime)) AS DATAHORA, " +
                        "PED.VLRDESC, " +
                        "PED.VLRACRES, " +
                        "PED.VLRTOTALBRUTO, " +
                        "PED.VLRTOTAL, " +
                        "PED.TIPODESCACRES," +
                        "PED.DOCCLI_IFOOD " +
                        "FROM PEDIDO PED " +
                        "Right JOIN CDCLIENTES CLI ON PED.CODCLI = CLI.CODCLI " +
                        "WHERE " +
                        "(PED.STATUS = 'AB' OR PED.STATUS = 'MD') " +
                        "AND PED.CODCLI = " + codCliente.ToString() + " ORDER BY 1";
                }
                else
                {
                    ///Buscando os dados de formas de pagto pelo pedido.
                    sqlPed = "SELECT CLI.RAZAOSOCIAL, " +
                        "PED.CODPEDIDO, " +
                        "PED.STATUS, " +
                        "isnull(DATEADD(day, DATEDIFF(day,'19000101',DTEMISSAO), CAST(HREMISSAO AS DATETIME2(7))),cast('01-01-1900' as datetime)) AS DATAHORA, " +
                        "PED.VLRDESC, " +
                        "PED.VLRACRES, " +
                        "PED.VLRTOTALBRUTO, " +
                        "PED.VLRTOTAL, " +
                        "PED.TIPODESCACRES," +
                        "PED.DOCCLI_IFOOD " +
                        "FROM PEDIDO PED " +
                        "Right JOIN CDCLIENTES CLI ON PED.CODCLI = CLI.CODCLI " +
                        "WHERE " +
                        "(PED.STATUS = 'AB' OR PED.STATUS = 'MD') " +
                        "AND PED.CODPEDIDO = " + codPedidoChecados[0].ToString() + " ORDER BY 1";
                }

                DataTable tb = bsPdv.dbLegacy.GetDataTable(sqlPed);

                if (tb != null)
                {
                    foreach (DataRow r in tb.Rows)
                    {
                        // Only the customer branch applies the payment-form filter. The by-order
                        // branch keeps whatever row it finds.
                        if (codCliente > 0 && !pedidos_com_formapgto.Contains(r["CODPEDIDO"].ToInt32()))
                            continue;
                        // Names of 38 or more characters are cut to 38 and get "..." appended.
                        // Each row overwrites this field, so the last row kept decides the text.
                        txtNomeCliente.Text = r["RAZAOSOCIAL"].AsString().Length < 38 ? r["RAZAOSOCIAL"].AsString() : r["RAZAOSOCIAL"].AsString().Truncate(38) + "...";
                        // DescontoCapa is true only when TIPODESCACRES is exactly CAPA. ITEM and
                        // any other value give false.
                        var p = new Pedido
                        {
                            CodPedido = r["CODPEDIDO"].ToInt32(),
                            DHEmissao = r["DATAHORA"].ToDateTime().ToShortDateTimeString(),
                            Status = r["STATUS"].AsString(),
                            VlrBruto = r["VLRTOTALBRUTO"].ToDecimal(),
                            VlrDesconto = r["VLRDESC"].ToDecimal(),
                            VlrAcrescimo = r["VLRACRES"].ToDecimal(),
                            VlrTotal = r["VLRTOTAL"].ToDecimal(),
                            DescontoCapa = r["TIPODESCACRES"].AsString() != "ITEM" ? r["TIPODESCACRES"].AsString() == "CAPA" : false,
                            DocCliIfood = r["DOCCLI_IFOOD"]?.AsString()
                        };

                        Pedidos.Add(p);
                    }
                }

                // A lone order with nothing pre-selected is marked automatically, so the operator
                // can confirm it with Enter straight away.
                if (Pedidos.Count == 1 && (codPedidoChecados == null || codPedidoChecados.Length == 0))
                {
                    codPedidoChecados = new int[] { Pedidos[0].CodPedido };
                }
                if (Pedidos.Count > 0)
                    AtualizarLista();
                else
                {
                    bsPdv.ExibirTelaMsg(new List<string>() {
                    "Não foi possível importar o(s) pedido(s). \n Verifique formas de pagamentos negociadas"
                    });
                    // This runs from Window_Loaded, so setting DialogResult here closes the dialog
                    // before the operator sees an empty grid.
                    DialogResult = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. The window stays open with whatever orders were added
                // before the failure.
                FNC.GravaLogAviso(ex.Message);
            }
        }

        /// <summary>
        /// Sets Importa on each loaded order whose code is in codPedidoChecados. Codes that were
        /// not loaded are ignored, and no order is ever unmarked here. It then recalculates totals
        /// and rebinds the grid.
        /// </summary>
        private void AtualizarLista()
        {
            var codPedidos = new List<int>();

            foreach (var p in Pedidos)
            {
                codPedidos.Add(p.CodPedido);
            }

            if(Pedidos.Count > 0)
            {
                if (codPedidoChecados != null && codPedidoChecados.Length != 0)
                {
                    foreach (var cod in codPedidoChecados)
                    {
                        if (codPedidos.Contains(cod))
                        {
                            Pedidos.Find(p => p.CodPedido == cod).Importa = true;
                        }
                    }
                }
                CalcularPedidosMarcados();

                // Pedidos is a plain List that raises no change notifications. Clearing
                // ItemsSource and then reassigning it forces the grid to rebuild its rows and show
                // the new checkbox states.
                dtgPedidos.ItemsSource = null;
                dtgPedidos.ItemsSource = Pedidos;
            }

        }

        /// <summary>
        /// Used by the M key (marcar = true) and the D key (marcar = false). It sets every order's
        /// flag, then recalculates and rebinds the same way AtualizarLista does.
        /// </summary>
        private void MarcarDesmarcarTodosItens(bool marcar)
        {
            try
            {
                foreach (var p in Pedidos)
                {
                    p.Importa = marcar;
                }

                CalcularPedidosMarcados();

                dtgPedidos.ItemsSource = null;
                dtgPedidos.ItemsSource = Pedidos;
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso(ex.Message);
            }
        }

        

        /// <summary>
        /// Both totals are reset to zero and then summed over the marked orders only. The subtotal
        /// adds VlrBruto and the total adds VlrTotal. For example, with five orders loaded and two
        /// marked at bruto 100 and 50 and total 90 and 50, the results are 150, 140 and the counter
        /// "2/5".
        /// </summary>
        private void CalcularPedidosMarcados()
        {
            VlrTotalPedidosMarcados = 0;
            VlrSubTotalPedidosMarcados = 0;
            Pedidos.FindAll(p => p.Importa).ForEach(ped => { VlrSubTotalPedidosMarcados += ped.VlrBruto; VlrTotalPedidosMarcados += ped.VlrTotal;} );
            lblContadorPedidos.Text = PedidosSelecionados.ToString() + "/" + TotalPedidos.ToString();
        }

        /// <summary>
        /// The test is index &gt; 0, so an order that is not found (-1) and the first order (0)
        /// both select row 0. Row indexes match Pedidos because the grid is bound to that list.
        /// </summary>
        private void FocaPedidoSolicitado(int codPedido)
        {
            var index = Pedidos.FindIndex(x => x.CodPedido == codPedido);
            if (index > 0)
            {
                dtgPedidos.SelectedItem = dtgPedidos.Items[index];
                dtgPedidos.CurrentCell = new DataGridCellInfo(dtgPedidos.Items[index], dtgPedidos.Columns[0]);
            }

            else
            {
                dtgPedidos.SelectedItem = dtgPedidos.Items[0];
                dtgPedidos.CurrentCell = new DataGridCellInfo(dtgPedidos.Items[0], dtgPedidos.Columns[0]);
            }
        }
    
        #endregion

        #region [ Eventos ]

        /// <summary>
        /// Key activity resets DescansoTela.Descanso and is forwarded to GBL.PreviewKeyDown with a
        /// null sender before normal WPF routing continues.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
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

        /// <summary>
        /// The previous TelaOwner is saved in TelaOwnerFocus before this window replaces it.
        /// Window_Closing hands it back through GBL.ClosingTela.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmPedidoVenda;    
            
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
            // The list must be filled before the focus logic below, which reads dtgPedidos.Items
            // and codPedidoChecados.
            PreencherListaPedidos();

            dtgPedidos.Focus();
            if (dtgPedidos.Items.Count > 0)
            {
                // After PreencherListaPedidos, a single auto-marked order also appears here, so it
                // gets focus through FocaPedidoSolicitado.
                if (!codPedidoChecados.IsNullOrEmpty())
                {
                    FocaPedidoSolicitado(codPedidoChecados[0]);
                }
                else
                {
                    dtgPedidos.SelectedItem = dtgPedidos.Items[0];
                    dtgPedidos.CurrentCell = new DataGridCellInfo(dtgPedidos.Items[0], dtgPedidos.Columns[0]);
                }
            }
        }

        /// <summary>
        /// Handles keys that reach the window. When the grid has focus, its PreviewKeyDown marks
        /// the arrow keys and Enter as handled, so those branches here run only from elsewhere in
        /// the window.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.KeyDownTela(sender, e);
                        
            // Pressed outside the grid, both up and down move focus to the grid and select the
            // first row.
            if (e.Key == GBL.ConverteTeclas((short) bsPdv.Teclado.CodSetaCima.Value))
            {
                dtgPedidos.Focus();
                if (dtgPedidos.Items.Count > 0)
                {
                    dtgPedidos.SelectedItem = dtgPedidos.Items[0];
                    dtgPedidos.CurrentCell = new DataGridCellInfo(dtgPedidos.Items[0], dtgPedidos.Columns[0]);
                }
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                dtgPedidos.Focus();
                if (dtgPedidos.Items.Count > 0)
                {
                    dtgPedidos.SelectedItem = dtgPedidos.Items[0];
                    dtgPedidos.CurrentCell = new DataGridCellInfo(dtgPedidos.Items[0], dtgPedidos.Columns[0]);
                }
                e.Handled = true;
            }
            else if(e.Key == Key.M) 
            {
                MarcarDesmarcarTodosItens(true);
                e.Handled = true;
            }
            else if(e.Key == Key.D)
            {
                MarcarDesmarcarTodosItens(false);
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                DialogResult = false;
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                // Totals are recalculated before confirmation, so the question is built from the
                // current marks.
                CalcularPedidosMarcados();
                ConfirmarImportacao();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Works only with orders marked Importa. With none marked, it shows a hint and the dialog
        /// stays open.
        /// </summary>
        private void ConfirmarImportacao()
        {
            try
            {
                int qtdMarcados = Pedidos.FindAll(p => p.Importa).Count;

                if (qtdMarcados > 0)
                {
                    List<Pedido> PedSelecionados = Pedidos.FindAll(p => p.Importa);

                    //Compara formas de pagamentos de todos os pedidos selecionados
                    GBL.SetFormasPagtoPedidos(PedSelecionados);

                    string texto_aleternativo = "";
                    // With UsaSat on and 10 or more entries, the question becomes the warning text
                    // instead of the count.
                    if (bsPdv.Pdv.UsaSat && bsPdv.listaDadosFormaImp.Count > 9)
                    {
                        texto_aleternativo = "O cupom fiscal eletrônico não permite mais de 10 pagamentos. \n Deseja continuar?  ";
                    }
                    else
                    {
                        // For example, 3 marked orders give "Tem certeza que deseja importar 3
                        // pedidos?" and 1 gives "...1 pedido?".
                        texto_aleternativo = "Tem certeza que deseja importar " + qtdMarcados.ToString() + " pedido" + (qtdMarcados > 1 ? "s" : "") + "?";
                    }

                    if (GBL.ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, texto_aleternativo,true))
                    {
                        List<Pedido> lista = Pedidos.FindAll(p => p.Importa);

                        // Status is re-read from the database right before import. If any marked
                        // order is no longer AB, an error is shown and the dialog closes as
                        // cancelled.
                        if (StatusPedido(lista) == true)
                        {
                            // The sale receives a new list of the marked orders, which are the
                            // same Pedido objects shown in the grid.
                            bsPdv.VendaPdv.Pedidos = Pedidos.FindAll(p => p.Importa);

                            DialogResult = true;
                        }
                        else
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() {
                            "Erro na importação de pedido"
                            });
                            DialogResult = false;
                        }
                    }
                }
                else
                {
                    GBL.ExibirTelaMsg(new List<string>() {
                    "Selecione o(s) pedido(s) que deseja importar."
                });
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso(ex.Message);
            }
        }

        /// <summary>
        /// Returns owner focus to the window that held it before Window_Loaded.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        /// <summary>
        /// Replaces the grid's own arrow-key navigation. Setting Handled stops the grid default and
        /// keeps the window's KeyDown from jumping back to row 0.
        /// </summary>
        private void dtgPedidos_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == GBL.ConverteTeclas((short) bsPdv.Teclado.CodSetaCima.Value))
            {
                if (dtgPedidos.SelectedIndex > 0)
                {
                    dtgPedidos.Focus();
                    Keyboard.Focus(dtgPedidos);
                    // Selects the previous row. CurrentCell then reads SelectedIndex, which
                    // already points at the new row.
                    dtgPedidos.SelectedItem = dtgPedidos.Items[dtgPedidos.SelectedIndex - 1];
                    dtgPedidos.ScrollIntoView(dtgPedidos.SelectedItem);
                    dtgPedidos.CurrentCell = new DataGridCellInfo(dtgPedidos.Items[dtgPedidos.SelectedIndex], dtgPedidos.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    // At the first row, up keeps the selection on row 0.
                    dtgPedidos.Focus();
                    Keyboard.Focus(dtgPedidos);
                    dtgPedidos.SelectedItem = dtgPedidos.Items[0];
                    dtgPedidos.ScrollIntoView(dtgPedidos.SelectedItem);
                    dtgPedidos.CurrentCell = new DataGridCellInfo(dtgPedidos.Items[dtgPedidos.SelectedIndex], dtgPedidos.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short) bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Pedidos.Count is compared because the grid items mirror that list. On the last
                // row, down reselects the same row.
                if (Pedidos.Count > (dtgPedidos.SelectedIndex + 1))
                {
                    dtgPedidos.Focus();
                    Keyboard.Focus(dtgPedidos);
                    dtgPedidos.SelectedItem = dtgPedidos.Items[dtgPedidos.SelectedIndex + 1];
                    dtgPedidos.ScrollIntoView(dtgPedidos.SelectedItem);
                    dtgPedidos.CurrentCell = new DataGridCellInfo(dtgPedidos.Items[dtgPedidos.SelectedIndex], dtgPedidos.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgPedidos.Focus();
                    Keyboard.Focus(dtgPedidos);
                    dtgPedidos.SelectedItem = dtgPedidos.Items[dtgPedidos.SelectedIndex];
                    dtgPedidos.ScrollIntoView(dtgPedidos.SelectedItem);
                    dtgPedidos.CurrentCell = new DataGridCellInfo(dtgPedidos.Items[dtgPedidos.SelectedIndex], dtgPedidos.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Space)
            {
                // Rebinding below clears the selection, so the index is saved first and restored
                // after the rebind.
                index = dtgPedidos.SelectedIndex;
                Pedido p = (Pedido)dtgPedidos.SelectedValue;
                if (p != null)
                {
                    p.Importa = !p.Importa;
                }
                CalcularPedidosMarcados();
                dtgPedidos.ItemsSource = null;
                dtgPedidos.ItemsSource = Pedidos;
                e.Handled = true;
                dtgPedidos.SelectedIndex = index;
                Keyboard.Focus(dtgPedidos);
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                ConfirmarImportacao();
                e.Handled = true;
            }
        }

        /// <summary>
        /// DataContext is the row's Pedido. Only the flag and totals change here. The grid is not
        /// rebound because the checkbox already shows the new state.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox c = sender as CheckBox;
            Pedido p = (Pedido)c.DataContext;
            p.Importa = true;
            CalcularPedidosMarcados();
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox c = sender as CheckBox;            
            Pedido p = (Pedido)c.DataContext;
            p.Importa = false;
            CalcularPedidosMarcados();

        }

        /// <summary>
        /// Reloads the info bar every time the window regains activation.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        /// <summary>
        /// Mouse activity also resets DescansoTela.Descanso, just as the key handlers do.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
        #endregion
    }
}
