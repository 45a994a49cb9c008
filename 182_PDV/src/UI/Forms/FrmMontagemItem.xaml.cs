/*
 * Drives a modal WPF dialog that assembles one sale item from several product parts, each entered
 * by barcode, by the product search screen or by a scanner feeding CodBarraLeitor.
 * IdentificaProduto queries the local database for each barcode, checks that the product may be
 * split, and appends a ModeloProdutoVenda row to ListaModeloProdutoVenda while tracking the lowest
 * and highest unit price in fields. When an empty input is confirmed with at least one part
 * listed, Monta splits the quantity 1 among the parts and prices them according to the configured
 * assembly rule, then DialogResult true closes the dialog so the caller can read the list. Parts
 * are removed through the grid, either by the cancel key followed by Enter or by a double click,
 * and each removal re-runs Monta(true) so the price extremes are rebuilt from the parts that
 * remain. When the reduced keyboard is enabled, most handlers also echo text to it through
 * bsPdv.TECBLO.
 */
using Draberix.Srv.Imp;

using PDV.BL;

using System;

using System.Collections.Generic;

using System.ComponentModel;

using System.Data;



using System.Linq;

using System.Windows;

using System.Windows.Controls;

using System.Windows.Input;



namespace PDV.UI.Forms

{
    /// <summary>

    /// Interaction logic for FrmMontagemItem.xaml

    /// </summary>

    public partial class FrmMontagemItem : Window

    {

        #region "Atributos"

        /// <summary>
        /// Holds the window that GBL.TelaOwner pointed to before this dialog loaded, so the closing
        /// handler can pass it back to GBL.ClosingTela.
        /// </summary>
        public System.Windows.Window TelaOwnerFocus;



        /// <summary>
        /// The parts of the item being assembled, in the order they were added; the grid is bound
        /// to this list and the caller reads it once the dialog returns true.
        /// </summary>
        private List<ModeloVisual.ModeloProdutoVenda> _listaModeloProdutoVenda = new List<ModeloVisual.ModeloProdutoVenda>();

        public List<ModeloVisual.ModeloProdutoVenda> ListaModeloProdutoVenda 
        { 
            get { return _listaModeloProdutoVenda; }
            set { _listaModeloProdutoVenda = value; }
        }

        /// <summary>
        /// Chosen once in the constructor from the PDV parameter; Monta reads it to decide whether
        /// every part gets the lowest price, the highest price or its own price.
        /// </summary>
        public TipoMontagemItem tipoMontagemItem;

        /// <summary>
        /// Result of the most recent lookup in IdentificaProduto: the first matching row, or null
        /// when nothing matched.
        /// </summary>
        public CadProdutoPesquisa ProdutoPesquisa { get; set; }



        /// <summary>
        /// Set by the cancel-product key once the grid has a row selected; the grid's Enter handler
        /// removes that row only while this flag is set, then clears it.
        /// </summary>
        public bool cancelaItem = false;

        /// <summary>
        /// Goes up by one for each added part and down by one for each removal, so it equals the
        /// list count; it numbers new parts and feeds the "1/n" label.
        /// </summary>
        public int indice = 0;

        /// <summary>
        /// Note for the current part; it is reset when a part is added and written to the last part
        /// of the list by the observation key.
        /// </summary>
        public string Observacao = "";

        /// <summary>
        /// Highest unit price among the parts, used for every part when the rule is Maior; it is
        /// seeded by the first part and rebuilt by Monta(true).
        /// </summary>
        private decimal VlrMaior = 0;

        /// <summary>
        /// Lowest unit price among the parts, used for every part when the rule is Menor.
        /// </summary>
        private decimal VlrMenor = 0;

        /// <summary>
        /// Running sum of the prices of the parts added; removing a part does not subtract from it.
        /// </summary>
        private decimal VlrTotal = 0;

        /// <summary>
        /// The share of the quantity 1 that Monta last gave to a part.
        /// </summary>
        private decimal qtd = 0;

        /// <summary>
        /// Barcode of the part being looked up; it is taken from the display input, or from the
        /// product search screen when that is used.
        /// </summary>
        public string CodigoBarra { get; set; }

        /// <summary>
        /// Set by LeftAlt or the System key, which a scanner is taken to send before its digits;
        /// while set, keystrokes are not echoed to the reduced keyboard, and Enter clears it.
        /// </summary>
        private bool codLeitor = false;

        /// <summary>
        /// Auxiliary flag of the first part; later lookups are filtered on it so every part shares
        /// the same flag.
        /// </summary>
        private bool auxiliar = false;

        /// <summary>
        /// Passed in by the caller; when the list is empty it decides whether the first lookup
        /// filters to non-auxiliary products.
        /// </summary>
        private bool comanda = false;

        #endregion



        #region "Construtores"

        /// <summary>
        /// Registers the instance in GBL before the XAML is built, prepares the input display, and
        /// resolves the assembly rule; comanda is assigned last, but it is read only when a lookup
        /// runs.
        /// </summary>
        public FrmMontagemItem(bool Comanda)

        {

            GBL.FrmMontagemItemREF = this;



            InitializeComponent();

            IniciaMontagemItem();

            ConverteTipoMontagemItem();

			comanda = Comanda;

        }

        #endregion



        #region "Métodos"

        private void SetaDisplayBL_UI(string texto)

        {

            ucDisplayMontaItem.txtDisplayInput.Text = texto;

        }



        private void SetaPwdBL_UI(string texto)

        {

            this.ucDisplayMontaItem.pwdDisplayPassword.Password = texto;

        }



        private void SetaDisplayBR_UI(string texto)

        {

            this.ucDisplayMontaItem.txtDisplayBottomRight.Text = texto;

        }



        private void SetaDisplayTL_UI(string texto)

        {

            this.ucDisplayMontaItem.txtDisplayTop.Text = texto;

        }



        private void SetaDisplayTR_UI(string texto)

        {

            this.ucDisplayMontaItem.txtDisplayTopRight.Text = texto;

        }



        /// <summary>
        /// Attaches the dialog to the owner window that GBL supplies and blanks the four text areas
        /// and the password box of the display control.
        /// </summary>
        private void Iniciar_UI()

        {

            Owner = GBL.GetOwnerWindow(this);



            SetaDisplayTL_UI(null);

            SetaDisplayTR_UI(null);

            SetaDisplayBL_UI(null);

            SetaDisplayBR_UI(null);

            SetaPwdBL_UI(null);

        }



        /// <summary>
        /// Entry point for a scanned code; it behaves like Enter in the window key handler: an
        /// empty code with parts listed finishes the assembly, and any other code is looked up.
        /// </summary>
        public void CodBarraLeitor(string codigo) 

        {

            // The code goes into the display control before the checks, because the tests below
            // and IdentificaProduto both read the input text.
            this.ucDisplayMontaItem.DisplayInput = codigo;

            if (ucDisplayMontaItem.txtDisplayInput.Text == "" && this.ListaModeloProdutoVenda.Count>0) 

            {

                //Foi informado leitura com campo vazio

                Monta(false);

                // Monta(false) keeps the price extremes gathered while adding, and setting
                // DialogResult closes the modal dialog with success.
                this.DialogResult = true;

            }

            else 

            {

                //Foi informado leitura com conteúdo. Vamos pesquisar a mercadoria

                auxiliar = this.ListaModeloProdutoVenda.Count > 0 ? this.ListaModeloProdutoVenda[0].Auxiliar : false;



                if (ucDisplayMontaItem.txtDisplayInput.Text != "")

                    IdentificaProduto(auxiliar, (this.ListaModeloProdutoVenda.Count < 1));



                // Clears any grid selection so that Esc and Enter act on the input again.
                this.dtGrdMontagemItem.SelectedIndex = -1;

                

            }

        }



        /// <summary>
        /// Maps the parameter code to the rule: "M" gives Maior, "N" gives Menor, and "C" or any
        /// other value, null included, gives Correto.
        /// </summary>
        public void ConverteTipoMontagemItem()

        {

            switch (bsPdv.Parametros.CodTipoMontagemProduto)

            {

                case "M":

                    tipoMontagemItem = TipoMontagemItem.Maior;

                    break;

                case "N":

                    tipoMontagemItem = TipoMontagemItem.Menor;

                    break;

                case "C":

                    tipoMontagemItem = TipoMontagemItem.Correto;

                    break;

                default:

                    tipoMontagemItem = TipoMontagemItem.Correto;

                    break;

            }



        }



        /// <summary>
        /// Splits a quantity of 1 across the parts and sets each part's ValorSubTotal from the
        /// rule; with removerItem true it first rebuilds VlrMenor and VlrMaior from the current
        /// list. It has no effect on an empty list.
        /// </summary>
        public void Monta(bool removerItem)

        {

            decimal acumulador=0;



            for (int i = 0; i < this.ListaModeloProdutoVenda.Count; i++)

            {

                // Each share is 1/count rounded to two places with the default banker's rounding;
                // for 3 parts this gives 0.33.
                qtd = Math.Round(1 / Convert.ToDecimal(ListaModeloProdutoVenda.Count),2);

                // Every part but the last adds its share to the accumulator, and the last part
                // takes whatever remains so the shares add up to exactly 1: for 3 parts the result
                // is 0.33, 0.33 and 0.34; for 7 parts it is six shares of 0.14 and 0.16.
                if (i < this.ListaModeloProdutoVenda.Count - 1)

                {

                    acumulador += qtd;

                }

                else

                {

                    qtd = 1 - acumulador;

                }

                this.ListaModeloProdutoVenda[i].Quantidade = qtd;



                // After a removal the stored extremes may belong to a part that is gone, so they
                // are recomputed here; the first part seeds both, and the others widen the range.
                if (removerItem)

                {



                    if (i == 0)

                    {

                        VlrMenor = ListaModeloProdutoVenda[i].VlrPrecoUnitario;

                        VlrMaior = ListaModeloProdutoVenda[i].VlrPrecoUnitario;

                    }



                    if (ListaModeloProdutoVenda[i].VlrPrecoUnitario < VlrMenor)

                    {

                        VlrMenor = ListaModeloProdutoVenda[i].VlrPrecoUnitario;

                    }



                    if (ListaModeloProdutoVenda[i].VlrPrecoUnitario > VlrMaior)

                    {

                        VlrMaior = ListaModeloProdutoVenda[i].VlrPrecoUnitario;

                    }

                }



                // ValorSubTotal receives a unit price, not a price multiplied by the share: with
                // parts at 10 and 14, Menor sets both to 10, Maior sets both to 14, and Correto
                // keeps 10 and 14.
                if (tipoMontagemItem == TipoMontagemItem.Menor)

                {

                    ListaModeloProdutoVenda[i].ValorSubTotal = VlrMenor;

                }

                else if (tipoMontagemItem == TipoMontagemItem.Maior)

                {

                    ListaModeloProdutoVenda[i].ValorSubTotal = VlrMaior;

                }

                else if (tipoMontagemItem == TipoMontagemItem.Correto)

                {

                    ListaModeloProdutoVenda[i].ValorSubTotal = ListaModeloProdutoVenda[i].VlrPrecoUnitario;

                }



            }



        }



        /// <summary>
        /// Prepares the display for barcode entry: cleared fields, a prompt on the top line, a
        /// decimal input type without a mask, and focus.
        /// </summary>
        public void IniciaMontagemItem()

        {

            try

            {

                this.ucDisplayMontaItem.LimparCampos();

                this.ucDisplayMontaItem.DisplayTop = "CÓDIGO DE BARRAS:";

                this.ucDisplayMontaItem.txtDisplayInput.TextType = Draberix.Framework.Windows.Enumerates.TextType.DecimalNoMask;

                this.ucDisplayMontaItem.Focus();

                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(PDV.BL.Enumerados.TipoOperacaoDisplay.MontagemItem);



            }

            catch

            {

                // If any of these UI calls throws, the fields are cleared again and the top line
                // shows an invalid-code message instead of the prompt.
                this.ucDisplayMontaItem.LimparCampos();

                this.ucDisplayMontaItem.Focus();

                this.ucDisplayMontaItem.DisplayTop = "O código inserido é inválido.";

                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(PDV.BL.Enumerados.TipoOperacaoDisplay.MontagemItem);



            }

        }



        /// <summary>
        /// Looks up the barcode in the input, validates the product and, if it can be used, appends
        /// it as a new part with quantity 1. The auxiliar parameter gives the flag the product must
        /// have, and listaVazia tells whether this is the first part.
        /// </summary>
        public void IdentificaProduto(bool auxiliar, bool listaVazia)

        {

            // The server date, formatted by the database layer, bounds the promotion period inside
            // the query.
            string data = bsPdv.dbLocal.GetStrDbValue(DbType.Date, bsPdv.dbLocal.GetDateTimeServer());

            string sqlAuxiliar = auxiliar ? " P.AUXILIAR = 1 AND " : " P.AUXILIAR = 0 AND ";

            // For the first part, a non-comanda sale accepts only non-auxiliary products and a
            // comanda sale accepts any product; for later parts the product must match the first
            // part's flag.
            sqlAuxiliar = listaVazia ? !comanda ? " P.AUXILIAR = 0 AND " : "" : sqlAuxiliar;



            // Joins products to their barcodes and left-joins any current price promotion that is
            // not card-only; VlrPrecoVenda is the promotional price when one is present and
            // nonzero, otherwise the normal price. The barcode matches in either its upper-case or
            // lower-case form, with single quotes doubled.
            string sql = "SELECT " +

                            "  P.id_empresa AS IdEmpresa," +

                            "  P.id_produto AS IdProduto," +

                            "  P.und_venda AS UndVenda, " +

                            " P.und_compra AS UndCompra," +

                            "  P.id_genero AS IdGenero," +

                            "  P.id_grupo AS IdGrupo, " +

                            " P.id_subgrupo AS IdSubgrupo, " +

                            " P.id_tipo_fech_produto AS IdTipoFechProduto," +

                            "  P.datahora_alteracao AS DataHoraAlteracao, " +

                            " P.datahora_insercao AS DataHoraInsercao," +

                            "  P.descricao AS Descricao," +

                            "  P.cod_fabric AS CodFabric," +

                            "  P.vlr_preco_custo AS VlrPrecoCusto," +

                            "  P.vlr_preco_custo AS VlrPrecoCusto,  " +

                            " CASE COALESCE(R.vlr_preco_promo, 0)" +

                            "      WHEN 0 THEN P.vlr_preco_venda" + //vlorNormal

                            " ELSE R.vlr_preco_promo " +  //valor com desconto

                            "   END as VlrPrecoVenda, " +

                            "  P.vlr_preco_venda_web AS VlrPrecoVendaWeb," +

                            " P.perc_comissao AS PercComissao," +

                            "  P.pesavel AS Pesavel," +

                            "  P.composicao AS Composicao," +

                            "  P.embalagem AS Embalagem," +

                            "  P.auxiliar AS Auxiliar," +

                            " P.gera_auxiliar AS GeraAuxiliar," +

                            "  P.separa_unidade AS SeparaUnidade," +

                            "  P.pega_peso AS PegaPeso," +

                            "  P.informa_fech_cego AS InformaFechCego," +

                            "  P.perc_taxa_servico AS PercTaxaServico," +

                            "  P.solicita_num_serie AS SolicitaNumSerie," +

                            " P.solicita_num_receita AS SolicitaNumReceita," +

                            " P.solicita_cliente AS SolicitaCliente," +

                            " P.vende_pelo_total AS VENDEPELOTOTAL," +

                            " P.perc_desconto_max AS PercDescontoMax," +

                            " P.permite_fraciona AS PermiteFraciona," +

                            " C.cod_barra AS CodBarra,  " +

                            "  P.tributado_iss AS TributadoIss" +

                            "  From cad_produto P INNER JOIN cad_produto_codbarra C ON C.id_produto = P.id_produto " +

                            "	LEFT OUTER JOIN (SELECT " +

                            "                		RI.vlr_preco_promo,  " +

                            "                       RI.id_produto" +

                            "  	        		FROM promocao_item RI " +

                            "          		     INNER JOIN promocao PR" +

                            "                		ON RI.id_promocao = PR.id_promocao" +

                            "  	        		AND RI.tipo_promocao = 0 " + //promocao de preco

                            "        	        AND PR.cartao_promocao = 0 " + //nao cartao

                            "       	        AND PR.data_inicio <= " + data +

                            "		            AND (PR.data_final >= " + data +

                            "		            OR (PR.sem_data_final = 1 " +

                            "          		    AND PR.data_final IS NULL))) R " +

                            "      		ON R.id_produto = C.id_produto " +



                            " WHERE " + sqlAuxiliar + "( COD_BARRA = UPPER('" + ucDisplayMontaItem.txtDisplayInput.Text.ToUpper().Replace("'", "''") + "') OR COD_BARRA = LOWER ('" + ucDisplayMontaItem.txtDisplayInput.Text.ToLower().Replace("'", "''") + "') ) ORDER BY " +

                            " COD_BARRA";



            try

            {

                DataTable dtTemp = new DataTable();

                dtTemp = bsPdv.dbLocal.GetDataTable(sql);



                // When several rows match, the first one ordered by barcode is used.
                if (dtTemp.Rows.Count > 0)

                {

                    ProdutoPesquisa = dtTemp.ToList<CadProdutoPesquisa>()[0];

                }

                else

                {

                    ProdutoPesquisa = null;

                }



                DateTime dtHoraConsulta = DateTime.Now;



                // An empty input keeps the barcode already stored in the property; otherwise the
                // barcode is taken from the display.
                if (ucDisplayMontaItem.txtDisplayInput.Text == "")

                {

                    CodigoBarra = this.CodigoBarra;

                }

                else

                {

                    CodigoBarra = this.ucDisplayMontaItem.DisplayInput;

                }



                if (ProdutoPesquisa != null)

                {

                    // A row with no barcode is reported as not found; the input is cleared so a
                    // new code can be typed.
                    if (ProdutoPesquisa.CodBarra == null)

                    {

                        GBL.ExibirTelaMsg("Montagem de item", "O produto " + CodigoBarra, " não foi encontrado");

                        ucDisplayMontaItem.txtDisplayInput.Text = "";

                        this.ucDisplayMontaItem.Focus();

                        if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(PDV.BL.Enumerados.TipoOperacaoDisplay.MontagemItem);

                    }

                    else

                    {

                        // The checks run in a fixed order, and the first one that fails rejects
                        // the product: it must allow splitting, must not be packaging, and must
                        // not be sold by total value. In each of these cases, the input is still
                        // cleared below.
                        if (ProdutoPesquisa.PermiteFraciona == 0)

                        {

                            if (bsPdv.Pdv.UsaTecladoReduzido)

                            {

                                bsPdv.TECBLO.MsgVerifiqueTela();

                            }

                            GBL.ExibirTelaMsg("Montagem de item", (new List<String>() { "Este produto não pode ser montado porque não permite fracionamento!" }));

                        }

                        else if (ProdutoPesquisa.Embalagem == 1)

                        {

                            if (bsPdv.Pdv.UsaTecladoReduzido)

                            {

                                bsPdv.TECBLO.MsgVerifiqueTela();

                            }

                            GBL.ExibirTelaMsg("Montagem de item ", (new List<String>() { "Este produto não pode ser montado porque é uma embalagem!" }));

                        }

                        else if (ProdutoPesquisa.VendepeloTotal == 1)

                        {

                            if (bsPdv.Pdv.UsaTecladoReduzido)

                            {

                                bsPdv.TECBLO.MsgVerifiqueTela();

                            }

                            GBL.ExibirTelaMsg("Montagem de item ", (new List<String>() { "Este produto não pode ser montado porque a quantidade será calculada pelo valor total indicado!" }));

                        }

                        else

                        {

                            // A zero price makes the operator type a price; if the answer is still
                            // zero, the part is rejected.
                            if (ProdutoPesquisa.VlrPrecoVenda == 0)

                            {



                                ProdutoPesquisa.VlrPrecoVenda = bsPdv.PedeValor("Produto sem preço", 2, Draberix.Framework.Windows.Enumerates.NumberType.Currency, Draberix.Framework.Core.RoundingRule.AwayFromZero, true, 0, true, true, "", "Informe o valor:", "", true);



                                if (ProdutoPesquisa.VlrPrecoVenda == 0)

                                {

                                    if (bsPdv.Pdv.UsaTecladoReduzido)

                                    {

                                        bsPdv.TECBLO.MsgVerifiqueTela();

                                    }

                                    bsPdv.ExibirTelaMsg((new List<string>() { "Este produto não pode ser montado.\n Produto sem preço." }));

                                }

                            }



                            if (ProdutoPesquisa.VlrPrecoVenda > 0)
                            {
                                // The counter goes up before the part is built, so the first part
                                // gets Indice 1.
                                indice = indice + 1;
                                ModeloVisual.ModeloProdutoVenda mpv = new ModeloVisual.ModeloProdutoVenda();
                                mpv.Auxiliar = ProdutoPesquisa.Auxiliar.ToBool();
                                mpv.CodBarra = CodigoBarra;
                                mpv.Descricao = ProdutoPesquisa.Descricao;
                                // Drops the first ten characters of the current culture's
                                // date-time text; with a ten-character date such as dd/MM/yyyy,
                                // only the time, with a leading space, is left.
                                mpv.Hora = dtHoraConsulta.ToString().Remove(0, 10);
                                mpv.Indice = indice;
                                mpv.Quantidade = 1;
                                mpv.VlrPrecoUnitario = Convert.ToDecimal(ProdutoPesquisa.VlrPrecoVenda.ConvertTo<decimal>());

                                // With a quantity of 1 the subtotal equals the unit price, which
                                // the extreme checks below compare against.
                                mpv.ValorSubTotal = (mpv.VlrPrecoUnitario.ToDecimal() * mpv.Quantidade);
                                mpv.Unidade = ProdutoPesquisa.UndVenda;

                                this.ListaModeloProdutoVenda.Add(mpv);
                                // The grid is unbound and then rebound because a plain List raises
                                // no change notifications, so the new row would not appear
                                // otherwise.
                                this.dtGrdMontagemItem.ItemsSource = null;
                                this.dtGrdMontagemItem.ItemsSource = this.ListaModeloProdutoVenda;

                                lblQtd.Content = 1.ToString() + "/" + indice.ToString();

                                // The first part of the list seeds both extremes, which may
                                // still hold the prices of parts removed since.
                                if (this.ListaModeloProdutoVenda.Count == 1)
                                {
                                    VlrMenor = ProdutoPesquisa.VlrPrecoVenda;
                                    VlrMaior = ProdutoPesquisa.VlrPrecoVenda;
                                }

                                // Later parts only widen the range: a part at 12 after parts at 10
                                // and 14 leaves both extremes unchanged.
                                if (mpv.ValorSubTotal < VlrMenor)
                                {
                                    VlrMenor = ProdutoPesquisa.VlrPrecoVenda;
                                }

                                if (mpv.ValorSubTotal > VlrMaior)
                                {
                                    VlrMaior = ProdutoPesquisa.VlrPrecoVenda;
                                }



                                VlrTotal = VlrTotal + ProdutoPesquisa.VlrPrecoVenda;

                                // Each new part starts with an empty observation, so a note typed
                                // for the previous part is not carried over.
                                Observacao = "";
                            }
                        }
                        // This runs for every product found, whether or not it was added, so the
                        // input is ready for the next code.
                        ucDisplayMontaItem.DisplayInput = "";
                        ucDisplayMontaItem.Focus();
                    }
                }

                else

                {

                    if (bsPdv.Pdv.UsaTecladoReduzido)

                    {

                        bsPdv.TECBLO.MsgVerifiqueTela();

                    }



                    GBL.ExibirTelaMsg("Montagem de item", new List<String>() { CodigoBarra + "\n Produto não encontrado." });

                    ucDisplayMontaItem.txtDisplayInput.Text = "";

                    this.ucDisplayMontaItem.Focus();

                }



                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(PDV.BL.Enumerados.TipoOperacaoDisplay.MontagemItem);

            }

            catch (Exception err)

            {

                // Any failure in the query or in building the part goes to the shared error
                // handler; the list is left as it was before the failure.
                FNC.TratarErro(err);

            }

        }



        /// <summary>
        /// Removes the part at the grid's selected index, so a row must be selected; an index of -1
        /// would throw. Callers run Monta(true) afterwards to restore the prices.
        /// </summary>
        public void RemoverItem()

        {

            this.ListaModeloProdutoVenda.Remove(this.ListaModeloProdutoVenda[this.dtGrdMontagemItem.SelectedIndex]);

            this.dtGrdMontagemItem.ItemsSource = null;

            this.dtGrdMontagemItem.ItemsSource = this.ListaModeloProdutoVenda;

            // The counter stays equal to the list count; when it reaches zero the label is cleared
            // instead of showing "1/0".
            indice = indice - 1;

            lblQtd.Content = 1.ToString() + "/" + indice.ToString();

            if (indice < 1)

            {

                lblQtd.Content = "";

            }



        }

        /// <summary>
        /// Turns a Win32 virtual-key code into the name of the matching WPF Key, for example code
        /// 13 into "Return".
        /// </summary>
        public string ConverteTeclas(int Tecla)

        {

            return KeyInterop.KeyFromVirtualKey(Tecla).ToString();

        }



        #endregion



        #region "Eventos"

        /// <summary>
        /// Replaces GBL.TelaOwner with this window and keeps the previous value for the closing
        /// handler; it also shows the configured add, observation and remove keys by name.
        /// </summary>
        private void frmMontagemItem_Loaded(object sender, RoutedEventArgs e)

        {

            // Every input handler in this window zeroes this counter on GBL.FrmMainREF.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            TelaOwnerFocus = GBL.TelaOwner;

            GBL.TelaOwner = this.frmMontagemItem;



            GBL.CarregaBarraInfo(this.grdBarraInfo);



            this.txtAdic.Text = ConverteTeclas(Convert.ToInt32(bsPdv.Teclado.CodAdicionaProduto));

            this.txtObs.Text = ConverteTeclas(Convert.ToInt32(bsPdv.Teclado.CodAdicionaObsProduto));

            this.txtRemov.Text = ConverteTeclas(Convert.ToInt32(bsPdv.Teclado.CodCancProduto));



        }



        private void frmMontagemItem_Closing(object sender, CancelEventArgs e)

        {

            

            GBL.ClosingTela(sender, e, TelaOwnerFocus);

        }



        /// <summary>
        /// On Enter, the grid removes the selected part and reprices the parts that remain.
        /// </summary>
        private void dtGrdMontagemItem_KeyDown(object sender, KeyEventArgs e)

        {

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // On the reduced keyboard, the key is passed to GBL.ExibirDigito along with the
            // configured number of decimal places for quantities.
            if (bsPdv.Pdv.UsaTecladoReduzido) GBL.ExibirDigito(this.ucDisplayMontaItem, e, true, bsPdv.SYS_NUM_DEC_QTDE);

            if (e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodEnter)))

            {

                RemoverItem();

                if (this.ListaModeloProdutoVenda.Count > 0) Monta(true);

                e.Handled = true;

            }

        }



        /// <summary>
        /// Main key dispatcher for the dialog: Enter finishes or looks up, and the configured keys
        /// add a part through the search screen, attach an observation, start removing a part, or
        /// cancel; Tab moves into the grid.
        /// </summary>
        private void frmMontagemItem_KeyDown(object sender, KeyEventArgs e)

        {

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.LeftAlt || e.Key == Key.System) codLeitor = true; //alterado key original por system, devido a um desconhecimento atual o caracter emite key system

            if (bsPdv.Pdv.UsaTecladoReduzido)

            {

                // Scanner input is not echoed digit by digit to the reduced keyboard.
                if (!codLeitor) GBL.ExibirDigito(this.ucDisplayMontaItem, e, true, bsPdv.SYS_NUM_DEC_QTDE);

            }



            if (e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodEnter)))

            {

                // The scanner flag is cleared first, so the reduced-keyboard echo below is allowed
                // again for this Enter.
                codLeitor = false;

                // An empty input with parts listed confirms the assembly; an empty input with no
                // parts does nothing.
                if (ucDisplayMontaItem.txtDisplayInput.Text == "" && this.ListaModeloProdutoVenda.Count > 0)

                {

                    Monta(false);

                    this.DialogResult = true;

                    if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);

                }

                else

                {

                    if (bsPdv.Pdv.UsaTecladoReduzido)

                    {

                        if (!codLeitor) GBL.ExibirDigito(this.ucDisplayMontaItem, e, true, bsPdv.SYS_NUM_DEC_QTDE);

                    }

                    auxiliar = this.ListaModeloProdutoVenda.Count > 0 ? this.ListaModeloProdutoVenda[0].Auxiliar : false;

                    if (ucDisplayMontaItem.txtDisplayInput.Text != "")

                        IdentificaProduto(auxiliar, (this.ListaModeloProdutoVenda.Count < 1));

                }

                e.Handled = true;

            }

            else if (e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodAdicionaProduto)))

            {

                // The search screen is filtered by the first part's auxiliary flag, using 1 or 0.
                auxiliar = this.ListaModeloProdutoVenda.Count > 0 ? this.ListaModeloProdutoVenda[0].Auxiliar : false;

                FrmPesquisaProduto frm = new FrmPesquisaProduto(auxiliar ? 1 : 0);

                Window winPai = GBL.GetOwnerWindow();

                if (winPai != null)

                    frm.Owner = winPai;

                frm.ShowDialog();

                // A product counts as chosen only when the search screen returns one with a
                // nonzero IdProduto; its barcode is placed in the input because IdentificaProduto
                // reads it from there.
                if (frm.ProdutoPesquisa != null && frm.ProdutoPesquisa.IdProduto != 0)

                {

                    this.CodigoBarra = frm.ProdutoPesquisa.CodBarra;

                    ucDisplayMontaItem.txtDisplayInput.Text = this.CodigoBarra;

                    IdentificaProduto(auxiliar, (this.ListaModeloProdutoVenda.Count < 1));

                }



                e.Handled = true;

            }

            else if (e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodAdicionaObsProduto)))

            {

                // The note goes to the last part in the list, the one added most recently, and is
                // also kept in Observacao for the next time this dialog is opened.
                if (this.ListaModeloProdutoVenda.Count != 0)

                {

                    FrmObservacao frm = new FrmObservacao(null);

                    frm.txtObservacao.Text = Observacao;

                    frm.txtObservacao.SelectAll();

                    Window winPai = GBL.GetOwnerWindow();

                    if (winPai != null)

                        frm.Owner = winPai;

                    frm.ShowDialog();

                    Observacao = frm.Observacao;

                    this.ListaModeloProdutoVenda[this.ListaModeloProdutoVenda.Count - 1].Observacao = Observacao;

                    this.dtGrdMontagemItem.ItemsSource = null;

                    this.dtGrdMontagemItem.ItemsSource = this.ListaModeloProdutoVenda;

                    this.ucDisplayMontaItem.Focus();

                    this.ucDisplayMontaItem.txtDisplayInput.SelectAll();

                }

                e.Handled = true;

            }

            else if (e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodCancProduto)))

            {

                // Selects the first row and arms cancelaItem; the row is removed only when Enter
                // is then pressed in the grid. With no rows the key is left unhandled.
                if (this.dtGrdMontagemItem.HasItems)

                {

                    this.dtGrdMontagemItem.Focus();

                    this.dtGrdMontagemItem.SelectedItem = this.dtGrdMontagemItem.Items[0];

                    cancelaItem = true;

                    e.Handled = true;

                }

                else

                {

                    this.ucDisplayMontaItem.Focus();

                    e.Handled = false;

                }

            }

            else if (e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodEsc)))

            {

                // With a row selected, Esc here only refreshes the reduced-keyboard text; the
                // grid's PreviewKeyDown handler is the one that clears the selection.
                if (this.dtGrdMontagemItem.SelectedIndex >= 0)

                {

                    if (bsPdv.Pdv.UsaTecladoReduzido)

                    {

                        bsPdv.TECBLO.ExibirTexto(PDV.BL.Enumerados.TipoOperacaoDisplay.MontagemItem);

                    }

                }

                else

                {

                    // With no row selected, Esc asks for confirmation; yes closes the dialog with
                    // DialogResult false and unbinds the grid, no clears the input for a new code.
                    FrmPergunta frm = new FrmPergunta();

                    frm.txtTitulo.Text = bsPdv.MSG_TITULO_PDV;

                    frm.txtMensagem.Text = "Cancelar a montagem do item?";

                    Window winPai = GBL.GetOwnerWindow();

                    if (winPai != null)

                        frm.Owner = winPai;

                    if (bsPdv.Pdv.UsaTecladoReduzido)

                    {

                        bsPdv.TECBLO.LimpaDisplay();

                        bsPdv.TECBLO.MsgConfirmacao();

                    }

                    if (frm.ShowDialog() == true)

                    {

                        this.dtGrdMontagemItem.ItemsSource = null;

                        this.DialogResult = false;

                        if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);

                    }

                    else

                    {

                        this.ucDisplayMontaItem.txtDisplayInput.Text = "";

                        this.ucDisplayMontaItem.Focus();

                        this.ucDisplayMontaItem.txtDisplayInput.SelectAll();

                        if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(PDV.BL.Enumerados.TipoOperacaoDisplay.MontagemItem);

                    }



                    e.Handled = true;

                }

            }

            else if (e.Key == Key.Tab)

            {

                // Tab moves focus to the first row and its first cell, but only when there are
                // parts.
                if (this.ListaModeloProdutoVenda.Count > 0)

                {



                    this.dtGrdMontagemItem.Focus();

                    Keyboard.Focus(this.dtGrdMontagemItem);

                    this.dtGrdMontagemItem.SelectedItem = this.dtGrdMontagemItem.Items[0];

                    dtGrdMontagemItem.ScrollIntoView(dtGrdMontagemItem.SelectedItem);

                    dtGrdMontagemItem.CurrentCell = new DataGridCellInfo(dtGrdMontagemItem.Items[dtGrdMontagemItem.SelectedIndex], dtGrdMontagemItem.Columns[0]);

                    e.Handled = true;

                }

            }

        }



        /// <summary>
        /// Handles keys before the grid does: the arrow keys move the selection one row and stop at
        /// either end, Enter removes the selected row only if cancelaItem is armed, and Esc or Tab
        /// send focus back to the input.
        /// </summary>
        private void dtGrdMontagemItem_PreviewKeyDown(object sender, KeyEventArgs e)

        {

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodSetaCima)))

            {

                if (this.dtGrdMontagemItem.SelectedIndex > 0)

                {

                    this.dtGrdMontagemItem.Focus();

                    Keyboard.Focus(this.dtGrdMontagemItem);

                    this.dtGrdMontagemItem.SelectedItem = this.dtGrdMontagemItem.Items[this.dtGrdMontagemItem.SelectedIndex - 1];

                    dtGrdMontagemItem.ScrollIntoView(dtGrdMontagemItem.SelectedItem);

                    dtGrdMontagemItem.CurrentCell = new DataGridCellInfo(dtGrdMontagemItem.Items[dtGrdMontagemItem.SelectedIndex], dtGrdMontagemItem.Columns[0]);

                    e.Handled = true;

                }

                else

                {

                    this.dtGrdMontagemItem.Focus();

                    Keyboard.Focus(this.dtGrdMontagemItem);

                    this.dtGrdMontagemItem.SelectedItem = this.dtGrdMontagemItem.Items[0];

                    dtGrdMontagemItem.ScrollIntoView(dtGrdMontagemItem.SelectedItem);

                    dtGrdMontagemItem.CurrentCell = new DataGridCellInfo(dtGrdMontagemItem.Items[dtGrdMontagemItem.SelectedIndex], dtGrdMontagemItem.Columns[0]);

                    e.Handled = true;

                }

            }

            else if (e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodSetaBaixo)))

            {

                // At the last row, the Down key selects the current row again instead of moving
                // past the end.
                if (this.ListaModeloProdutoVenda.Count > this.dtGrdMontagemItem.SelectedIndex + 1)

                {

                    this.dtGrdMontagemItem.Focus();

                    Keyboard.Focus(this.dtGrdMontagemItem);

                    this.dtGrdMontagemItem.SelectedItem = this.dtGrdMontagemItem.Items[this.dtGrdMontagemItem.SelectedIndex + 1];

                    dtGrdMontagemItem.ScrollIntoView(dtGrdMontagemItem.SelectedItem);

                    dtGrdMontagemItem.CurrentCell = new DataGridCellInfo(dtGrdMontagemItem.Items[dtGrdMontagemItem.SelectedIndex], dtGrdMontagemItem.Columns[0]);

                    e.Handled = true;

                }

                else

                {

                    this.dtGrdMontagemItem.Focus();

                    Keyboard.Focus(this.dtGrdMontagemItem);

                    this.dtGrdMontagemItem.SelectedItem = this.dtGrdMontagemItem.Items[this.dtGrdMontagemItem.SelectedIndex];

                    dtGrdMontagemItem.ScrollIntoView(dtGrdMontagemItem.SelectedItem);

                    dtGrdMontagemItem.CurrentCell = new DataGridCellInfo(dtGrdMontagemItem.Items[dtGrdMontagemItem.SelectedIndex], dtGrdMontagemItem.Columns[0]);

                    e.Handled = true;

                }

            }

            else if (e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodEnter)))

            {



                if (cancelaItem)

                {

                    // Removal needs both a non-empty list and a valid selection; Enter is marked
                    // handled anyway, so it does not reach the window's KeyDown handler.
                    if ((this.ListaModeloProdutoVenda.Count > 0) &&

                        (this.dtGrdMontagemItem.SelectedIndex >= 0))

                    {

                        RemoverItem();

                        if (this.ListaModeloProdutoVenda.Count > 0) Monta(true);

                        if (dtGrdMontagemItem.Items.Count == 0)

                        {

                            this.Observacao = "";

                        }

                        else

                        {

                            // After the removal indice equals the list count, so indice-1 is the
                            // last part, the same part the observation key writes to.
                            this.Observacao = this.ListaModeloProdutoVenda[indice-1].Observacao;

                        }

                        if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(PDV.BL.Enumerados.TipoOperacaoDisplay.MontagemItem);

                        cancelaItem = false;

                        this.ucDisplayMontaItem.Focus();

                    }

                }

                e.Handled = true;

            }

            else if (e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodEsc)))

            {

                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(PDV.BL.Enumerados.TipoOperacaoDisplay.MontagemItem);

                this.dtGrdMontagemItem.SelectedIndex = -1;

                this.ucDisplayMontaItem.Focus();

                this.ucDisplayMontaItem.txtDisplayInput.SelectAll();

                e.Handled = true;

            }

            else if (e.Key == Key.Tab)

            {

                this.dtGrdMontagemItem.SelectedIndex = -1;

                this.ucDisplayMontaItem.Focus();

                e.Handled = true;

            }

            else

            {

                // Any other key that reaches the grid sets it to read-only, so no cell can be
                // edited.
                this.dtGrdMontagemItem.IsReadOnly = true;

            }

        }



        /// <summary>
        /// Clicking the display clears the grid selection so that keys act on the input again.
        /// </summary>
        private void ucDisplayMontaItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)

        {

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            this.dtGrdMontagemItem.SelectedIndex = -1;

            this.ucDisplayMontaItem.txtDisplayInput.Focus();

        }



        private void dtGrdMontagemItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)

        {

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            Keyboard.Focus(this.dtGrdMontagemItem);



        }



        /// <summary>
        /// With keyboard focus inside the grid and exactly one row selected, a double click removes
        /// that row and reprices the parts that remain; in every case focus then returns to the
        /// input.
        /// </summary>
        private void dtGrdMontagemItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)

        {

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (dtGrdMontagemItem.IsKeyboardFocusWithin)

            {

                if (sender != null)

                {

                    DataGrid grd = sender as DataGrid;

                    if (grd != null && grd.SelectedItems != null && grd.SelectedItems.Count == 1)

                    {

                        RemoverItem();

                        if (this.ListaModeloProdutoVenda.Count > 0) Monta(true);

                    }

                }

                this.dtGrdMontagemItem.SelectedItem = -1;

                this.ucDisplayMontaItem.Focus();

            }

            this.dtGrdMontagemItem.SelectedItem = -1;

            this.ucDisplayMontaItem.Focus();

        }

        /// <summary>
        /// Backspace, either the WPF key or the configured one, is passed to the main KeyDown
        /// handler during the tunnelling phase, before the focused element receives it.
        /// </summary>
        private void frmMontagemItem_PreviewKeyDown(object sender, KeyEventArgs e)

        {

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.Back || e.Key == GBL.ConverteTeclas(System.Convert.ToInt16(bsPdv.Teclado.CodBackspace)))

            {

                frmMontagemItem_KeyDown(sender, e);

            }

        }

        private void dtGrdMontagemItem_SelectionChanged(object sender, SelectionChangedEventArgs e)

        {

            if (this.dtGrdMontagemItem.SelectedIndex >= 0)

            {

                if ((this.dtGrdMontagemItem.SelectedIndex < this.dtGrdMontagemItem.Items.Count))

                {



                    bsPdv.TECBLO.LimparLinha(1);

                    bsPdv.TECBLO.LimparLinha(2);

                    bsPdv.TECBLO.PosicionarCursor(1, 0);

                    string linha1 = this.ListaModeloProdutoVenda[dtGrdMontagemItem.SelectedIndex].CodBarra.ToString();

                    bsPdv.TECBLO.ExibirTexto(linha1 + " " + this.ListaModeloProdutoVenda[dtGrdMontagemItem.SelectedIndex].Descricao);

                    bsPdv.TECBLO.PosicionarCursor(2, 0);

                    bsPdv.TECBLO.ExibirTexto("<ESC> CANCELA OU <ENTER> CONFIRMA");

                    e.Handled = true;

                }

            }

        }



        private void frmMontagemItem_MouseMove(object sender, MouseEventArgs e)

        {

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

        }



        #endregion



        #region "Overrides"



        /// <summary>
        /// As a class override, this runs before the instance handlers of this window; every key-up
        /// is passed to GBL.PreviewKeyDown first.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)

        {

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyUp(e);

        }



        /// <summary>
        /// Every key-down is passed to GBL.PreviewKeyDown before this window's own PreviewKeyDown
        /// handlers run.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)

        {

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyDown(e);

        }

        #endregion

    }

}
