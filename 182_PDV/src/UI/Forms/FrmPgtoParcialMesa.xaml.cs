/*
 * Shows a window for paying part of a comanda or table bill and records one partial payment per
 * confirmed key press. The caller fills CodComanda, CodMesa, NumeroPessoas, ItensComanda and
 * PgtosParciais, then calls Load. CarregarValoresIniciais derives the service fee, totals and
 * remaining amount from those tables, fills the payments grid and rebuilds the item list in
 * FrmMenuComanda's static lists. In ucDisplay the user types an amount and presses a configured
 * payment key. The amount is checked against the remaining value, placed in
 * FrmMenuComanda.FormaPgtoParcialMesa and bsPdv.VendaPdv.vlr_subtotal, and handed to
 * GBL.ExecutarPagamento; Esc closes the window with DialogResult false.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Solus.GB;
using PDV.BL;
using PDV.BL.Classes;
using PDV.DL.Tabelas;
using PDV.UI.Forms.ModeloVisual;
using PDV.UI.Helpers.Enumerates;

#endregion

namespace PDV.UI.Forms
{
    /// <summary>
    ///     Interação lógica para FrmPgtoParcialMesa.xam
    /// </summary>
    public partial class FrmPgtoParcialMesa : Window
    {
        /// <summary>
        /// Supplied by the caller through CodComanda; copied into each new partial payment and
        /// shown in lblMesa.
        /// </summary>
        private int _codComanda;
        /// <summary>
        /// Zero or less hides the table label in CarregarValoresIniciais.
        /// </summary>
        private int _codMesa;
        public Window TelaOwnerFocus;
        /// <summary>
        /// The per-person split and its four controls apply only when this is greater than 1.
        /// </summary>
        private int numeroPessoas;
        private decimal vlrPorPessoa;
        /// <summary>
        /// Set by CalcularValores to the comanda total minus the sum of recorded partial payments;
        /// validarVlrBruto rejects amounts above it.
        /// </summary>
        private decimal valorRestante;
        private decimal valorTotalComanda;
        /// <summary>
        /// Rebuilt from PgtosParciais on each CalcularValores call, so entries assigned through the
        /// property earlier are replaced.
        /// </summary>
        private List<FormaPgtoParcialMesa> listFormaPgtoParcialMesa;
        private DataTable _itensComanda;
        private DataTable pgtosParciais;
        private decimal valorTaxaServico;
        private decimal valorTotalItensComanda;

        /// <summary>
        /// Sets the display to numeric input with two decimal places and truncation rounding before
        /// any value is typed.
        /// </summary>
        public FrmPgtoParcialMesa()
        {
            InitializeComponent();
            ucDisplay.DInputMode = DisplayInputMode.Number;
            Configura(2, NumberType.Decimal, RoundingRule.Truncate);
        }

        public int CodComanda
        {
            set { _codComanda = value; }
            get { return _codComanda; }
        }

        public int CodMesa
        {
            set { _codMesa = value; }
            get { return _codMesa; }
        }

        public int NumeroPessoas
        {
            set { numeroPessoas = value; }
            get { return numeroPessoas; }
        }

        public decimal VlrPorPessoa
        {
            set { vlrPorPessoa = value; }
            get { return vlrPorPessoa; }
        }

        public decimal ValorRestante
        {
            set { valorRestante = value; }
            get { return valorRestante; }
        }

        public decimal ValorTotalComanda
        {
            set { valorTotalComanda = value; }
            get { return valorTotalComanda; }
        }

        public decimal ValorTotalItensComanda
        {
            set { valorTotalItensComanda = value; }
            get { return valorTotalItensComanda; }
        }

        public decimal ValorTaxaServico
        {
            set { valorTaxaServico = value; }
            get { return valorTaxaServico; }
        }

        public List<FormaPgtoParcialMesa> ListFormaPgtoParcialMesa
        {
            set { listFormaPgtoParcialMesa = value; }
            get { return listFormaPgtoParcialMesa; }
        }

        /// <summary>
        /// Each row must provide the columns read by CalcularValores, CalcularTaxaServico and
        /// CarregaListItensComanda, such as CODBARRA, VLRTOTAL, STATUS, QTDE, HORA and IDMONTAGEM.
        /// </summary>
        public DataTable ItensComanda
        {
            set
            {
                _itensComanda = value;
            }
            get
            {
                return _itensComanda;
            }
        }

        /// <summary>
        /// Must be assigned before Load, because CalcularValores enumerates its rows; each row
        /// supplies ID, STATUS, VLRFORMAPGTO, DESCRICAO, HORA, CODCOMANDA, CODPDV, CODFORMAPGTO,
        /// CODCOND, CODADMINISTRADORA and DATA.
        /// </summary>
        public DataTable PgtosParciais
        {
            set { pgtosParciais = value; }
            get { return pgtosParciais; }
        }

        /// <summary>
        /// Tracks which of gridItens and gridPagamentos is visible; CarregarValoresIniciais sets it
        /// to true and the Z key flips it.
        /// </summary>
        public bool GridItensVisible { get; set; }

        public bool TelaTransparente { get; set; }

        /// <summary>
        /// WPF allows AllowsTransparency to change only before the window is first shown, so call
        /// this before Show or ShowDialog. Transparency also requires WindowStyle.None, which is
        /// set first. A black brush with opacity 0 gives a fully see-through background.
        /// </summary>
        public void SetTransparentBackground()
        {
            AllowsTransparency = false;

            if (TelaTransparente)
            {
                WindowStyle = WindowStyle.None;
                AllowsTransparency = true;
                Brush brush = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                brush.Opacity = 0;
                Background = brush;
            }
        }

        #region Metodos

        /// <summary>
        /// One lookup object shared by every item in CarregaListItensComanda, so QtdeVendaBusca and
        /// UltimaMensagem carry over from one item to the next.
        /// </summary>
        private BsBuscaProd bsBusca = new BsBuscaProd(bsPdv.dbLocal);

        /// <summary>
        /// Labels the first four slots with the descriptions of the payment forms whose ids are set
        /// in bsPdv.Parametros; the fifth slot is always "Outros:". Each text box shows the key
        /// configured for its slot in bsPdv.Teclado.
        /// </summary>
        public void CarregarTeclas()
        {
            var _listaFormas = bsPdv.PDVDAO.CarregaCadFormaPgto();

            lblFormaPgto1.Text = getDescricao(_listaFormas, bsPdv.Parametros.IdFormaPgto1) + ":";
            lblFormaPgto2.Text = getDescricao(_listaFormas, bsPdv.Parametros.IdFormaPgto2) + ":";
            lblFormaPgto3.Text = getDescricao(_listaFormas, bsPdv.Parametros.IdFormaPgto3) + ":";
            lblFormaPgto4.Text = getDescricao(_listaFormas, bsPdv.Parametros.IdFormaPgto4) + ":";
            lblFormaPgto5.Text = "Outros:";

            txtFormaPgto1.Text = ConverteTeclas((int)bsPdv.Teclado.CodFormaPgto1).ToString();
            txtFormaPgto2.Text = ConverteTeclas((int)bsPdv.Teclado.CodFormaPgto2).ToString();
            txtFormaPgto3.Text = ConverteTeclas((int)bsPdv.Teclado.CodFormaPgto3).ToString();
            txtFormaPgto4.Text = ConverteTeclas((int)bsPdv.Teclado.CodFormaPgto4).ToString();
            txtFormaPgto5.Text = ConverteTeclas((int)bsPdv.Teclado.CodOutros).ToString();
        }

        /// <summary>
        /// Converts a Win32 virtual-key code to its WPF Key and returns its name; for example, 0x70
        /// becomes "F1".
        /// </summary>
        public string ConverteTeclas(int Tecla)
        {
            return KeyInterop.KeyFromVirtualKey(Tecla).ToString();
        }

        /// <summary>
        /// Shortens a description so it fits a label. The text is lowercased and its first letter
        /// capitalised. Anything longer than 13 characters keeps its first 9 characters plus "...",
        /// so "cartao de credito" becomes "Cartao de...". A one-character description is uppercased
        /// and an empty one is returned unchanged. An id not found in the list gives "Não
        /// cadastrada".
        /// </summary>
        private string getDescricao(List<cad_forma_pgto> formas, int idForma)
        {
            var cad_FormaPgto = formas.FirstOrDefault(f => f.id_forma_pgto == idForma);
            if (cad_FormaPgto != null)
            {
                var descricao = cad_FormaPgto.descricao.ToLower();
                if (descricao.Length > 1)
                {
                    descricao = descricao[0].ToString().ToUpper() + descricao.Substring(1);
                    if (descricao.Length > 13)
                    {
                        descricao = descricao.Substring(0, 9) + "...";
                    }
                }
                else if (descricao.Length == 1)
                {
                    descricao = descricao.ToUpper();
                }
                return descricao;
            }
            return "Não cadastrada";
        }

        /// <summary>
        /// Applies the decimal places, number type and rounding rule to ucDisplay's input and
        /// limits it to 15 characters.
        /// </summary>
        public void Configura(int qtdCasaDecimal, NumberType nType, RoundingRule rule)
        {
            ucDisplay.txtNumberInput.DecimalPlaces = qtdCasaDecimal;
            ucDisplay.txtNumberInput.NumberType = nType;
            ucDisplay.txtNumberInput.RoundingRule = rule;
            ucDisplay.MaxLength = 15;
        }

        /// <summary>
        /// The four SetaDisplay helpers each write one corner of ucDisplay: bottom-left is the
        /// input value, and the others are plain text blocks.
        /// </summary>
        private void SetaDisplayBL_UI(string texto)
        {
            ucDisplay.DisplayInput = texto;
        }

        private void SetaDisplayBR_UI(string texto)
        {
            ucDisplay.txtDisplayBottomRight.Text = texto;
        }

        private void SetaDisplayTL_UI(string texto)
        {
            ucDisplay.txtDisplayTop.Text = texto;
        }

        private void SetaDisplayTR_UI(string texto)
        {
            ucDisplay.txtDisplayTopRight.Text = texto;
        }

        /// <summary>
        /// Clears all four display areas by passing null.
        /// </summary>
        private void Iniciar_UI()
        {
            SetaDisplayTL_UI(null);
            SetaDisplayTR_UI(null);
            SetaDisplayBL_UI(null);
            SetaDisplayBR_UI(null);
        }

        /// <summary>
        /// Clearing ItemsSource first means an empty or null list leaves the grid blank instead of
        /// showing old rows.
        /// </summary>
        public void PreencherGrid()
        {
            // Reseta o Grid
            dtGrdPagamentosParciais.ItemsSource = null;

            if (ListFormaPgtoParcialMesa?.Count > 0)
            {
                // ToDataTable turns the list into a table, and its DefaultView is bound so the
                // grid can show it.
                var dt = ListFormaPgtoParcialMesa.ToDataTable();
                dtGrdPagamentosParciais.ItemsSource = dt.DefaultView;
            }
        }

        /// <summary>
        /// Wraps the whole load in bsPdv's process screen, which GBL.FechaTelaProcesso closes at
        /// the end. CalcularValores must run before PreencherGrid, because it is what rebuilds
        /// ListFormaPgtoParcialMesa from PgtosParciais.
        /// </summary>
        private void CarregarValoresIniciais()
        {
            bsPdv.ExibirTelaProcesso("Aguarde", new List<string> {"Carregando informações da Comanda/Mesa!"});

            CarregarTeclas();

            // Selecting all the input text means the first digit typed replaces the current value.
            ucDisplay.txtNumberInput.SelectAll();

            ucDisplay.Focus();
            ucDisplay.txtNumberInput.Focus();

            lblNumeroMesa.Text = _codMesa > 0 ? "Mesa: " + _codMesa : "";
            lblNumeroMesa.Visibility = _codMesa > 0 ? Visibility.Visible : Visibility.Collapsed;

            lblMesa.Text = "Comanda: " + _codComanda;

            // The person count and per-person value are shown only when more than one person
            // shares the table.
            txtQtdPessoa.Text = numeroPessoas.ToString();
            txtQtdPessoa.Visibility = numeroPessoas > 1 ? Visibility.Visible : Visibility.Collapsed;
            lblQtdPessoa.Visibility = numeroPessoas > 1 ? Visibility.Visible : Visibility.Collapsed;
            txtValorPorPessoa.Visibility = numeroPessoas > 1 ? Visibility.Visible : Visibility.Collapsed;
            lblValorPorPessoa.Visibility = numeroPessoas > 1 ? Visibility.Visible : Visibility.Collapsed;

            // Calcula os valores
            CalcularValores();

            // Preenche o Grid com os pagamentos parciais
            PreencherGrid();

            CarregaListItensComanda();

            // Starts with the item list visible and the payments grid hidden; the Z key switches
            // between them.
            GridItensVisible = true;
            gridPagamentos.Visibility = Visibility.Hidden;
            gridItens.Visibility = Visibility.Visible;

            GBL.FechaTelaProcesso();
        }

        /// <summary>
        /// Totals follow this chain: the fee comes from CalcularTaxaServico, the items total is the
        /// sum of VLRTOTAL over every row, and the comanda total is items plus fee. The remaining
        /// amount is the comanda total minus the partial payments. Example: items of 30.00 and
        /// 20.00 with a 5.00 fee give a total of 55.00. Payments of 10.00 and 15.00 then leave
        /// 30.00 remaining and show 25.00 as already paid.
        /// </summary>
        private void CalcularValores()
        {
            // Must run first because it resets and fills valorTaxaServico, which the total below
            // adds in.
            CalcularTaxaServico();

            // Soma o valor total dos itens da comanda
            valorTotalItensComanda = 0;
            // A null ItensComanda is replaced by the rows of an empty table, so the sum is 0.
            foreach (DataRow row in ItensComanda?.Rows ?? new DataTable().Rows)
            {
                var status = row["STATUS"].ToInt32();
                var valorTotal = row["VLRTOTAL"].ToDecimal();
                valorTotalItensComanda += valorTotal;
            }

            valorTotalComanda = valorTotalItensComanda + valorTaxaServico;

            ListFormaPgtoParcialMesa = new List<FormaPgtoParcialMesa>() { };

            foreach (DataRow row in PgtosParciais?.Rows)
            {
                var formaPgtoParcialMesa = new FormaPgtoParcialMesa();
                formaPgtoParcialMesa.Id = row["ID"].ToInt32();
                formaPgtoParcialMesa.Status = row["STATUS"].ToInt32();
                formaPgtoParcialMesa.VlrFormapgto = row["VLRFORMAPGTO"].ToDecimal();
                formaPgtoParcialMesa.Descricao = ConvertType.ToString(row["DESCRICAO"]);
                // HORA holds a time of day such as "14:30:00"; building a DateTime from its ticks
                // gives that time on 1 January of year 1.
                var ts = TimeSpan.Parse(row["HORA"].AsString());
                var dt = new DateTime(ts.Ticks);
                formaPgtoParcialMesa.Hora = dt;
                formaPgtoParcialMesa.CodComanda = row["CODCOMANDA"].ToInt32();
                formaPgtoParcialMesa.CodPdv = row["CODPDV"].ToInt32();
                formaPgtoParcialMesa.CodFormaPgto = row["CODFORMAPGTO"].ToInt32();
                formaPgtoParcialMesa.CodCond = row["CODCOND"].ToInt32();
                formaPgtoParcialMesa.CodAdministradora = row["CODADMINISTRADORA"].ToInt32();
                formaPgtoParcialMesa.Data = row["DATA"].ToDateTime();
                ListFormaPgtoParcialMesa.Add(formaPgtoParcialMesa);
            }

            // The "###,###,##0.00" format always shows two decimals and at least one integer
            // digit, with group and decimal separators taken from the current culture.
            txtTaxaServico.Text = valorTaxaServico.ToString("###,###,##0.00");
            txtTotalComanda.Text = valorTotalComanda.ToString("###,###,##0.00");
            txtTotalItensComanda.Text = valorTotalItensComanda.ToString("###,###,##0.00");

            var valorCalcResidualAuxiliar = 0.00m;

            if (listFormaPgtoParcialMesa?.Count > 0)
            {
                var vlrAuxiliar = listFormaPgtoParcialMesa.Sum(n => n.VlrFormapgto);
                valorCalcResidualAuxiliar = vlrAuxiliar;

                this.valorRestante = this.valorTotalComanda - vlrAuxiliar;
            }
            else
            {
                this.valorRestante = valorTotalComanda;
            }

            txtRestante.Text = this.valorRestante.ToString("###,###,##0.00");
            txtBaixaParcial.Text = valorCalcResidualAuxiliar.ToString("###,###,##0.00");

            // The split uses the full comanda total, not the remaining amount. For example, 55.00
            // for 3 people gives 18.333…, which is displayed as 18.33.
            if (numeroPessoas > 1)
            {
                this.vlrPorPessoa = valorTotalComanda / numeroPessoas;
                txtValorPorPessoa.Text = this.vlrPorPessoa.ToString("###,###,##0.00");
            }
        }

        /// <summary>
        /// Calcula a Taxa de serviço
        /// </summary>
        private decimal CalcularTaxaServico()
        {
            this.valorTaxaServico = 0;

            foreach (DataRow row in ItensComanda?.Rows ?? new DataTable().Rows)
            {
                var codBarra = ConvertType.ToString(row["CODBARRA"]);
                var valorTotalItens = row["VLRTOTAL"].ToDecimal();

                var bsBusca = new BsBuscaProd(bsPdv.dbLocal);
                bsBusca.PdvOnline = false;
                var produto = new Produto();
                bsBusca.TentaBuscar(codBarra, ref produto.produto, false);
                valorTaxaServico += produto.produto.PercTaxaServico.CalcValue(valorTotalItens);
            }
            txtTaxaServico.Visibility = valorTaxaServico > 0 ? Visibility.Visible : Visibility.Collapsed;
            lblTaxaServico.Visibility = valorTaxaServico > 0 ? Visibility.Visible : Visibility.Collapsed;
            txtTotalItensComanda.Visibility = valorTaxaServico > 0 ? Visibility.Visible : Visibility.Collapsed;
            lblTotalComTaxaServico.Visibility = valorTaxaServico > 0 ? Visibility.Visible : Visibility.Collapsed;

            return valorTaxaServico;
        }

        /// <summary>
        ///     Valida o valor bruto digitado na validação do valor
        /// </summary>
        private bool validarVlrBruto(decimal vlrBruto)
        {
            try
            {
                var msg = new List<string>();
                if (vlrBruto > ValorRestante)
                {
                    var vlrMaximo = $"Valor superior ao da comanda.";
                    msg.Add(vlrMaximo);
                    GBL.ExibirTelaMsg(msg);
                    return false;
                }
                else if (vlrBruto <= 0)
                {
                    var descricao = "Determine um valor válido";
                    msg.Add(descricao);
                    GBL.ExibirTelaMsg(msg);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro ao validar o valor bruto." + e);
                return false;
            }
        }

        #endregion

        #region EventosPadroes

        /// <summary>
        /// Entry point after the properties are set. It saves the current GBL.TelaOwner so the
        /// closing handler can hand it back, makes this window the owner, resets the Descanso
        /// counter and fills the info bar before loading values.
        /// </summary>
        public void Load()
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmPgtoParcialMesa;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
            CarregarValoresIniciais();
        }

        /// <summary>
        ///     Carrega os itens da comanda e monta a lista de itens exibida
        /// </summary>
        public void CarregaListItensComanda()
        {
            FrmMenuComanda.ListaVirtualComanda = new List<DadosComanda>();
            FrmMenuComanda.ListaComanda = new List<Produto>();

            if (ItensComanda != null)
            {
                if (ItensComanda.Rows.Count > 0)
                {
                    foreach (DataRow row in ItensComanda.Rows)
                    {
                        var dadosComanda = new DadosComanda();

                        #region ParserUse

                        int id_dargaitens = row["ID"].ToInt32();
                        string codbarra = row["CODBARRA"].AsString();
                        int codVendedor = row["CODVENDEDOR"].ToInt32();
                        var data = row["DATA"].ToDateTime();
                        int terminal = row["TERMINAL"].ToInt32();
                        int statusitem = row["STATUS"].ToInt32();
                        decimal qtde = row["QTDE"].ToDecimal();
                        decimal vlrtotal = row["VLRTOTAL"].ToDecimal();
                        var ts = TimeSpan.Parse(row["HORA"].AsString());
                        var hora = new DateTime(ts.Ticks);
                        decimal precovenda = row["PRECOVENDA"].ToDecimal();
                        int lugarmesa = row["LUGARMESA"].ToInt32();
                        var dtMovto = row["DTMOVTO"].ToDateTime();
                        int IDMONTAGEM = row["IDMONTAGEM"].ToInt32();
                        var moticoCancelamento = row["MOTIVO_CANCELAMENTO"].AsString();
                        int idEmbalagem = row["IDEMBALAGEM"].ToInt32();
                        int idEmbalagemPai = row["ID_EMBALAGEM_PAI"].ToInt32();
                        var obs = row["OBS"].ToString();
                        int numeroPessoas = row["NRPESSOAS"].ToInt32();
                        int idPdv = row["IDPDV"].ToInt32();

                        var barraEmbal = row["CODBARRA_EMBALAGEM"].AsString();

                        #endregion ParserUse


                        // The DadosComanda carries this window's CodComanda rather than a value
                        // read from the row.
                        dadosComanda = new DadosComanda(id_dargaitens, CodComanda, codbarra, codVendedor, data, terminal, statusitem, qtde, vlrtotal, hora, precovenda, lugarmesa, dtMovto, IDMONTAGEM, numeroPessoas, idPdv, moticoCancelamento, idEmbalagem, barraEmbal, idEmbalagemPai, obs);

                        // Adiciona na lista virtual os itens da comanda
                        FrmMenuComanda.ListaVirtualComanda.Add(dadosComanda);

                        // Carrega Lista comanda de forma deslogada anterior a recuperacao na nova transaccao
                        var produto = new Produto();

                        // When qtde is 0, QtdeVendaBusca keeps whatever value the previous item
                        // left on the shared bsBusca.
                        try
                        {
                            if (qtde != 0)
                                bsBusca.QtdeVendaBusca = qtde;
                        }
                        catch
                        {
                            bsBusca.QtdeVendaBusca = 0;
                        }

                        produto.produto.QtdeVenda = qtde;
                        bsBusca.PdvOnline = false;
                        bsBusca.QtdeDigitoBalanca = bsPdv.Parametros.NumDigitoBalanca;
                        bsBusca.PermiteInativo = false;

                        // The lookup runs offline, uses the configured scale-barcode digit count
                        // and excludes inactive products. On success, the item's ids, packaging,
                        // notes and seller are copied onto the product.
                        if (bsBusca.TentaBuscar(codbarra, ref produto.produto, false))
                        {
                            produto.idPdvVendaCfItem = id_dargaitens;
                            produto.CodVendedor = codVendedor;
                            produto.IdMontagem = IDMONTAGEM;
                            produto.produto.CodMontagem = IDMONTAGEM;
                            produto.produto.CodBarraEmbal = barraEmbal;
                            produto.IdEmbalagem = idEmbalagem;
                            produto.IdEmbalagemPai = idEmbalagemPai;
                            produto.ObsItemVenda = obs;
                            // A failed seller lookup shows FrmMenuComanda's comanda-service error,
                            // but the product is still added to the list.
                            try
                            {
                                var vendedor = FrmMenuComanda.BuscarVendedorLocal(codVendedor);
                                produto.CodVendedor = vendedor.CodVendedor;
                                produto.NomeVendedor = vendedor.Nome;
                            }
                            catch
                            {
                                FrmMenuComanda.ExibirErroServComanda();
                            }
                            var existeQtde = qtde.ToDecimal() > 0;
                            FNC.AnalisaProduto(ref produto.produto, codbarra, precovenda, false, existeQtde, false, true);

                            FrmMenuComanda.ListaComanda.Add(produto);
                        }
                        else
                        {
                            // Shows the barcode, or the text "null", together with the lookup
                            // message. The message is cleared so it is not reused for the next
                            // failed item.
                            bsPdv.ExibirTelaMsg(new List<string> { codbarra ?? "null", bsBusca.UltimaMensagem });
                            bsBusca.UltimaMensagem = "";
                        }
                    }
                }
            }

            var ListaModeloProdutoVenda = new List<ModeloProdutoVenda>();

            ModeloProdutoVenda modeloProdutoVenda = null;
            string descri = "";

            // Builds one display model per product in ListaComanda, with Indice numbered from 1.
            for (int i = 0; i < FrmMenuComanda.ListaComanda.Count; i++)
            {
                modeloProdutoVenda = new ModeloProdutoVenda();

                modeloProdutoVenda.Indice = i + 1;
                modeloProdutoVenda.CodBarra = FrmMenuComanda.ListaComanda[i].produto.CodBarra;

                descri = FrmMenuComanda.ListaComanda[i].produto.Descricao;

                // Descriptions up to 22 characters after trimming are kept as they are. Otherwise
                // Truncate(19) is applied, trailing spaces are removed and "..." is appended.
                modeloProdutoVenda.Descricao = FrmMenuComanda.ListaComanda[i].produto.Descricao.TrimEnd().Length <= 22 ? FrmMenuComanda.ListaComanda[i].produto.Descricao : FrmMenuComanda.ListaComanda[i].produto.Descricao.Truncate(19).TrimEnd() + "...";

                // Hora is taken from ListaVirtualComanda at the same index, which lines up with
                // ListaComanda only while every barcode lookup above has succeeded.
                modeloProdutoVenda.Hora = FrmMenuComanda.ListaVirtualComanda[i].hora.ToShortTimeString();

                // An empty seller name becomes "". Names under 19 characters are kept, and longer
                // ones get Truncate(16) plus "...".
                modeloProdutoVenda.NomeVendedor = FrmMenuComanda.ListaComanda[i].NomeVendedor.IsNullOrEmpty() ? "" : FrmMenuComanda.ListaComanda[i].NomeVendedor.Length < 19 ? FrmMenuComanda.ListaComanda[i].NomeVendedor : FrmMenuComanda.ListaComanda[i].NomeVendedor.Truncate(16) + "...";

                modeloProdutoVenda.Quantidade = FrmMenuComanda.ListaComanda[i].produto.QtdeVenda;

                modeloProdutoVenda.Tributo = FrmMenuComanda.ListaComanda[i].produto.Tributacao.ToString();

                modeloProdutoVenda.Unidade = FrmMenuComanda.ListaComanda[i].produto.UndVenda;

                modeloProdutoVenda.ValorSubTotal = FrmMenuComanda.ListaComanda[i].produto.VlrBruto;

                modeloProdutoVenda.VlrDesconto = FrmMenuComanda.ListaComanda[i].VlrDesconto;

                modeloProdutoVenda.VlrPrecoUnitario = FrmMenuComanda.ListaComanda[i].produto.VlrPrecoVenda;

                modeloProdutoVenda.Observacao = FrmMenuComanda.ListaComanda[i].ObsItemVenda;

                modeloProdutoVenda.Cancelado = FrmMenuComanda.ListaComanda[i].Inativo;

                // The auxiliary subtotal is the gross value for auxiliary products and 0 for the
                // others.
                modeloProdutoVenda.ValorSubTotalAux = FrmMenuComanda.ListaComanda[i].produto.ProdAuxiliar ? FrmMenuComanda.ListaComanda[i].produto.VlrBruto : 0;

                modeloProdutoVenda.Auxiliar = FrmMenuComanda.ListaComanda[i].produto.ProdAuxiliar;

                modeloProdutoVenda.Observacao = FrmMenuComanda.ListaComanda[i].ObsItemVenda;

                ListaModeloProdutoVenda.Add(modeloProdutoVenda);
            }

            // Cancelled and auxiliary items are built but left out of the visible list.
            var listaNaoCanceladaNaoAuxiliar = ListaModeloProdutoVenda.FindAll(p => !p.Cancelado && !p.Auxiliar);

            // ItemsSource is cleared before Items.Clear because WPF throws when Items is changed
            // while ItemsSource is set.
            lstVenda.ItemsSource = null;
            lstVenda.Items.Clear();
            lstVenda.ItemsSource = listaNaoCanceladaNaoAuxiliar;
        }

        /// <summary>
        /// Passes the owner saved in Load to GBL.ClosingTela so it can be restored when this window
        /// closes.
        /// </summary>
        private void frmPgtoParcialMesa_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        /// <summary>
        /// Handles every key pressed in the amount field. An empty field counts as 0. The five
        /// configured payment keys register a partial payment, Enter only validates, Esc cancels,
        /// Tab is swallowed and Z switches grids. Any other key goes to GBL.ExibirDigito with two
        /// decimals. Payment keys are checked first, so they take priority over the keys tested
        /// after them.
        /// </summary>
        private void ucDisplay_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                var vlrBruto = string.IsNullOrEmpty(ucDisplay.txtNumberInput.Text) ? 0 : ucDisplay.txtNumberInput.Text.ToDecimal();

                long key = GBL.ConvertKeyShort(e);

                GBL.FrmMainREF.DescansoTela.Descanso = 0;

                if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodFormaPgto1) || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodFormaPgto4) || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodFormaPgto2) || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodFormaPgto3) || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodOutros))
                {
                    txbMsgFormaPgto.Visibility = Visibility.Hidden;

                    // An invalid amount is blocked and the message shown by validarVlrBruto stays
                    // on screen.
                    if (validarVlrBruto(vlrBruto))
                    {
                        // The new payment starts with Id 0 and Status 1 and is stamped with the
                        // current date and time. It is handed over through the static
                        // FrmMenuComanda.FormaPgtoParcialMesa.
                        FrmMenuComanda.FormaPgtoParcialMesa = new FormaPgtoParcialMesa()
                        {
                            Id = 0,
                            CodComanda = _codComanda,
                            VlrFormapgto = vlrBruto,
                            Status = 1,
                            Data = DateTime.Now,
                            Hora = DateTime.Now,
                            CodPdv = bsPdv.Pdv.CodPdv.ToInt32()
                        };

                        // The subtotal is set to the partial amount, and
                        // Status.EmPagamentoParcialMesa marks the run as partial, before
                        // GBL.ExecutarPagamento is called with the pressed key.
                        bsPdv.VendaPdv.vlr_subtotal = vlrBruto;
                        Status.EmPagamentoParcialMesa = true;

                        // Finaliza a venda no mesmo modo da venda à vista
                        if (GBL.ExecutarPagamento(key, true))
                        {
                            FNC.IniciaOperacao();
                            Hide();
                            e.Handled = true;
                        }
                        else
                        {
                            // On failure the window is hidden as well, but DialogResult is also
                            // set to false.
                            FNC.IniciaOperacao();
                            Hide();
                            DialogResult = false;
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter))
                {
                    // Enter only checks the amount and shows the hint to pick a payment key; the
                    // focus and selection go back to the input.
                    validarVlrBruto(vlrBruto);
                    ucDisplay.txtNumberInput.Focus();
                    ucDisplay.txtNumberInput.SelectAll();
                    txbMsgFormaPgto.Visibility = Visibility.Visible;
                    e.Handled = true;
                }
                else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc))
                {
                    txbMsgFormaPgto.Visibility = Visibility.Hidden;
                    // Clears the partial-payment flag before closing, and setting DialogResult
                    // closes the window when it was opened as a dialog.
                    Status.EmPagamentoParcialMesa = false;
                    DialogResult = false;
                    e.Handled = true;
                }
                // Impede que o Tab tire o foco do Numbber Input
                else if (e.Key == Key.Tab)
                {
                    txbMsgFormaPgto.Visibility = Visibility.Hidden;
                    e.Handled = true;
                }
                // Alterna o Grid entre Itens da comanda e Pagamentos
                else if (e.Key == Key.Z)
                {
                    // Flips the shown grid and changes the label text at the same time, so the two
                    // always stay in step.
                    GridItensVisible = !GridItensVisible;
                    lblItensPgto.Text = GridItensVisible ? "Pagamentos:" : "Itens:";
                    gridPagamentos.Visibility = GridItensVisible ? Visibility.Collapsed : Visibility.Visible;
                    gridItens.Visibility = GridItensVisible ? Visibility.Visible : Visibility.Collapsed;
                    e.Handled = true;
                }
                else
                {
                    txbMsgFormaPgto.Visibility = Visibility.Hidden;
                    // Passes any other key to GBL.ExibirDigito, which edits the displayed number
                    // with two decimals; the event is then marked handled.
                    GBL.ExibirDigito(ucDisplay, e, true, 2);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                FNC.GravaLogInfo("Erro em ucDisplay_PreviewKeyDown. " + exception);
            }
        }

        #endregion EventosPadroes

        /// <summary>
        /// Like every input handler here, mouse movement resets
        /// GBL.FrmMainREF.DescansoTela.Descanso to 0.
        /// </summary>
        private void frmPgtoParcialMesa_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Clicks on the item list clear its selection and return focus to the amount input, so
        /// typing always reaches ucDisplay.
        /// </summary>
        private void GridItens_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;

                lstVenda.SelectedIndex = -1;

                ucDisplay.txtNumberInput.Focus();
                ucDisplay.txtNumberInput.SelectAll();

                e.Handled = true;
            }
            catch (Exception exception)
            {
                FNC.GravaLogInfo("Erro em gridItens_PreviewKeyDown. " + exception);
            }
        }

        /// <summary>
        /// The same as GridItens_MouseDown, but for the payments grid.
        /// </summary>
        private void GridPagamentos_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;

                dtGrdPagamentosParciais.SelectedIndex = -1;

                ucDisplay.txtNumberInput.Focus();
                ucDisplay.txtNumberInput.SelectAll();

                e.Handled = true;
            }
            catch (Exception exception)
            {
                FNC.GravaLogInfo("Erro em gridItens_PreviewKeyDown. " + exception);
            }
        }

        /// <summary>
        /// Setting SelectedIndex to -1 raises SelectionChanged once more. In that second call the
        /// index is already -1, so nothing changes and no further event follows.
        /// </summary>
        private void LstVenda_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;

                lstVenda.SelectedIndex = -1;

                ucDisplay.txtNumberInput.Focus();
                ucDisplay.txtNumberInput.SelectAll();

                e.Handled = true;
            }
            catch (Exception exception)
            {
                FNC.GravaLogInfo("Erro em gridItens_PreviewKeyDown. " + exception);
            }
        }

        /// <summary>
        /// Both key directions are forwarded to GBL.PreviewKeyDown with a null sender, so key-up
        /// events reach the same shared handler as key-down ones.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        /// <summary>
        /// Runs as the tunnelling event passes the window, before ucDisplay's PreviewKeyDown
        /// handler. GBL.PreviewKeyDown therefore sees each key first.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
    }
}
