/*
 * Runs the order-entry screen for one comanda or table at a time. When the form is shown, AbreMesa
 * asks for an authenticated waiter and a comanda number, optionally with a table number after a
 * dot, and checks its status. The left tile list then drills down from genre to group to subgroup,
 * and a tap also loads the matching products into the right tile list. Tapping a product, or
 * entering a barcode, runs price, fraction, package and limit checks and appends one or more rows
 * to three parallel lists (ped, lstProdutosVenda and ListaPedido.Items). Fractional "montage"
 * entries such as 1/3 lock the other controls until every piece has been picked. FecharPedido
 * saves each row, sends a print header with the items, and removes the saved rows again if remote
 * printing fails.
 */
using Draberix.Controls;
using Draberix.Database;
using Draberix.Forms;
using Draberix.Functions;
using Draberix.Log_Events;
using Draberix.Serialization;
using Draberix.Solus;
using Draberix.Srv.Imp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace Touch
{
    public partial class frmPesquisaItem : Touch.frmBase
    {
        #region Variáveis
        /// <summary>
        /// Level currently shown in the left list. VerificaStatus moves it forward.
        /// PreencherGridDeListaDeGenGrpSubGrEmMemoria drops back to GENERO when a level comes out
        /// empty, and PesquisaGeneros and FinalizarPedido reset it.
        /// PreencherListasDeGenGrpSubGrpEmMemoria and PreencherGridDeListaDeGenGrpSubGrEmMemoria
        /// both branch on it, so it must be set before they run.
        /// </summary>
        enmStatusPesquisa StatusPesquisa = enmStatusPesquisa.GENERO;
        /// <summary>
        /// Holds the last ComandaProdutos built by AdicionaProdutosVenda. Each call replaces it
        /// with a new object that has already been appended to lstProdutosVenda.
        /// </summary>
        private ComandaProdutos clsProd;
        /// <summary>
        /// The four in-memory lists are index-aligned with the tiles drawn from them. A tapped
        /// tile's Index is used directly as an index into the list, so a list must not be reordered
        /// or refilled between drawing and tapping.
        /// </summary>
        List<Genero> generosEmMemoria = new List<Genero>();
        List<Grupo> gruposEmMemoria = new List<Grupo>();
        List<SubGrupo> subGruposEmMemoria = new List<SubGrupo>();
        List<Produto> produtosEmMemoria = new List<Produto>();
        /// <summary>
        /// ped, lstProdutosVenda and ListaPedido.Items run in parallel. VenderItem appends to all
        /// three, ApagaUltimo removes from all three at the same index, and FecharPedido reads
        /// ped[i], lstProdutosVenda[i] and Items[i] together. Any change to one must be made to the
        /// other two.
        /// </summary>
        List<Pedido> ped = new List<Pedido>();
        List<ComandaProdutos> lstProdutosVenda = new List<ComandaProdutos>();
        /// <summary>
        /// Filled by FecharPedido with the highest and lowest sale price of each montage.
        /// getPrecoVendaItemMontagem looks entries up by idxMontagem. The list is appended to on
        /// each close and not cleared here; FindIndex returns the first entry with a matching
        /// number.
        /// </summary>
        List<Montagem> lstMontagens = new List<Montagem>();
        /// <summary>
        /// Comanda number, taken by AbreMesa from the text before the dot. The limit check, the
        /// customer photo lookup, the people count and the summary form all read it.
        /// </summary>
        int CodComanda = 0;
        /// <summary>
        /// Becomes true in VenderItem once the first piece of a fractional montage has been sold.
        /// IncluirListaPedido sets it back to false when ii reaches zero, and ApagaUltimo does the
        /// same when a montage is deleted.
        /// </summary>
        private bool montando = false;
        Draberix.Log_Events.LogEvents logErros = new LogEvents();
        /// <summary>
        /// One record object is reused for every row FecharPedido saves. The header fields
        /// (CODCOMANDA, CODMESA, CODVENDEDOR, DATA) are set once per order, and the item fields are
        /// overwritten before each Insert.
        /// </summary>
        bsCMTCOMANDAVDA comanda = new bsCMTCOMANDAVDA(Global.dB.Dados,
                                        Global.dB.SqlAss);
        /// <summary>
        /// Filled by CarregaNomeGarcom and sent as the vendor name in the print header.
        /// </summary>
        private string nomeVendedor = "";
        /// <summary>
        /// Running value of items added while a comanda limit applies. It grows inside
        /// ultrapassouValorLimite, drops when an item is refused or a plain row is deleted, and is
        /// set to zero on close and cancel.
        /// </summary>
        private decimal totalDestePedido = 0;
        /// <summary>
        /// ii holds the montage pieces still to add after the first one (1 for 1/2, 2 for 1/3), is
        /// also passed to qtdeDecimal, and ApagaUltimo reuses it as the full piece count. idxMont
        /// is the number given to the next montage's rows; it starts at 1 because 0 marks a plain
        /// row. numPessoas is written to every saved row.
        /// </summary>
        int ii = 0, idxMont = 1, numPessoas = 1;
        /// <summary>
        /// Written through a ref parameter by VerificarSolicitacaoStatusMesa when this screen
        /// reopens a comanda and the general parameter asks for the people count. AbreMesa reads it
        /// to choose between asking for the count and loading the stored one.
        /// </summary>
        bool pedeNumPessoas = false;
        #endregion //Fim de Variáveis
      
        /// <summary>
        /// The name labels come from the designer with placeholder texts, so they are blanked here
        /// until CarregaNomeGarcom and lblMesa_TextChanged fill them.
        /// </summary>
        public frmPesquisaItem() {
            InitializeComponent();
            lblNomeCliente.Text = "";
            lblNomeGarcom.Text = "";
        }

        #region Métodos
        /// <summary>
        /// Steps the pending quantity down one notch. Whole numbers go down by one, and at 1 the
        /// value moves onto the fraction ladder, where btnMontagem's ImageIndex follows the montage
        /// image list order: whole, half, third, quarter, sixth, eighth.
        /// </summary>
        private void SubtraiQtdeItem() {
            try {
                // The positive-number branch handles typed quantities. The else-if chain below
                // handles the fraction labels, for which this conversion does not give a positive
                // value.
                if (Draberix.Class.ConvertValue.ToDecimal(lblQtdeAdd.Text) > 0) {
                    decimal nTotal = Draberix.Class.ConvertValue.ToDecimal(lblQtdeAdd.Text);
                    decimal Valor = Math.Floor(nTotal);
                    decimal Subtracao = nTotal - Valor;

                    // A fractional value is rounded up before subtracting, so "2.500" becomes 3
                    // and then "2", and "0.500" becomes 1 and then enters the ladder at "1/2".
                    if (Subtracao != 0)
                        Valor += 1;

                    // Any value in the range (0,1] reaches this branch and becomes "1/2", which
                    // turns the next product taps into a two-piece montage.
                    if (Valor == 1) {
                        btnMontagem.ImageIndex = 1;
                        lblQtdeAdd.Text = "1/2";
                    }
                    else
                        lblQtdeAdd.Text = Convert.ToString(Valor - 1);
                }
                else if (lblQtdeAdd.Text == "1/2") {
                    // Fraction labels move down 1/2, 1/3, 1/4, 1/6, 1/8. At "1/8" no branch
                    // matches, so further taps leave the label as it is.
                    btnMontagem.ImageIndex = 2;
                    lblQtdeAdd.Text = "1/3";
                }
                else if (lblQtdeAdd.Text == "1/3") {
                    btnMontagem.ImageIndex = 3;
                    lblQtdeAdd.Text = "1/4";
                }
                else if (lblQtdeAdd.Text == "1/4") {
                    btnMontagem.ImageIndex = 4;
                    lblQtdeAdd.Text = "1/6";
                }
                else if (lblQtdeAdd.Text == "1/6") {
                    btnMontagem.ImageIndex = 5;
                    lblQtdeAdd.Text = "1/8";
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("SubtraiQtdeItem", e);
            }
        }
        
        /// <summary>
        /// Reverse of SubtraiQtdeItem. It climbs the fraction ladder back up to "1/2" and then to
        /// the whole quantity "1" with image 0. Any other text is treated as a number.
        /// </summary>
        private void AdicionaQtdeItem() {
            try {
                if (lblQtdeAdd.Text == "1/8") {
                    btnMontagem.ImageIndex = 4;
                    lblQtdeAdd.Text = "1/6";
                }
                else if (lblQtdeAdd.Text == "1/6") {
                    btnMontagem.ImageIndex = 3;
                    lblQtdeAdd.Text = "1/4";
                }
                else if (lblQtdeAdd.Text == "1/4") {
                    btnMontagem.ImageIndex = 2;
                    lblQtdeAdd.Text = "1/3";
                }
                else if (lblQtdeAdd.Text == "1/3") {
                    btnMontagem.ImageIndex = 1;
                    lblQtdeAdd.Text = "1/2";
                }
                else if (lblQtdeAdd.Text == "1/2") {
                    // Leaving the ladder here is what ends montage mode, because EstaMontandoItem
                    // only recognises the five fraction labels.
                    btnMontagem.ImageIndex = 0;
                    lblQtdeAdd.Text = "1";
                }
                else {
                    // The value is floored before adding one, so "2.500" becomes "3" and "1"
                    // becomes "2". The montage image is not changed on this path.
                    decimal Total = Draberix.Class.ConvertValue.ToDecimal(lblQtdeAdd.Text);
                    decimal Valor = Math.Floor(Total);
                    lblQtdeAdd.Text = Convert.ToString(Valor + 1);
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("AdicionaQtdeItem", e);
            }
        }
        
        /// <summary>
        /// Returns the left list to the genre root. All four lists are cleared first because
        /// PreencherListasDeGenGrpSubGrpEmMemoria writes genres by index starting at 0 and expects
        /// an empty list.
        /// </summary>
        private void PesquisaGeneros() {
            try {
                StatusPesquisa = enmStatusPesquisa.GENERO;
                listPesquisaGen.Clear();
                listPesquisaProd.Clear();
                generosEmMemoria.Clear();
                gruposEmMemoria.Clear();
                subGruposEmMemoria.Clear();
                produtosEmMemoria.Clear();
                // Passing -1 means no filter: it becomes the "%" wildcard in the LIKE clause, so
                // every active genre is loaded.
                PreencherListasDeGenGrpSubGrpEmMemoria(-1);
                PreencherGridDeListaDeGenGrpSubGrEmMemoria();
            }
            catch (Exception e) {
                Global.logEvt.Save("pesquisaGeneros", e);
            }
        }
        
        /// <summary>
        /// Handles a tap on the left list: advances the level, refills the in-memory lists (except
        /// for CODBARRA, or a group tap that stays at GRUPO) and redraws.
        /// </summary>
        private void RefazPesquisa() {
            try {
                int i = 0;
                try {
                    if (listPesquisaGen.SelectedItems.Count > 0) {
                        i = listPesquisaGen.SelectedItems[0].Index;
                        // The level is captured before VerificaStatus changes it. A group with no
                        // subgroups leaves the level at GRUPO, and in that case gruposEmMemoria is
                        // kept, so the visible group tiles and their indices stay unchanged.
                        enmStatusPesquisa statusAnterior = StatusPesquisa;
                        VerificaStatus(i);
                        if (StatusPesquisa != enmStatusPesquisa.CODBARRA && !(statusAnterior == enmStatusPesquisa.GRUPO && StatusPesquisa == enmStatusPesquisa.GRUPO)) {
                            // Example: tapping the third genre (i = 2) makes VerificaStatus switch
                            // to GRUPO, and this call then loads the groups of
                            // generosEmMemoria[2]. Tapping a group that has subgroups switches to
                            // SUBGRUPO; subGruposEmMemoria was just cleared, so the filter comes
                            // from gruposEmMemoria[i].
                            PreencherListasDeGenGrpSubGrpEmMemoria(i);
                        }
                        PreencherGridDeListaDeGenGrpSubGrEmMemoria();
                    }
                }
                catch {
                    // Exceptions in the inner block end here without being logged, so the outer
                    // catch only sees errors raised outside it.
                    i = 0;
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("Função : RefazPesquisa()", e);
            }
        }
        
        /// <summary>
        /// Runs only when FecharPedido reports success. It then empties the order and browsing
        /// state and calls AbreMesa, which asks for a waiter and comanda again and may close the
        /// form if either is cancelled.
        /// </summary>
        private void FinalizarPedido() {
            try {
                if (FecharPedido()) {
                    listPesquisaGen.Clear();
                    listPesquisaProd.Clear();
                    generosEmMemoria.Clear();
                    produtosEmMemoria.Clear();
                    ped.Clear();
                    ListaPedido.Clear();
                    // The order list's columns are removed here and rebuilt by
                    // MontarGridItensPedido at the end, so that call must stay after this line.
                    ListaPedido.Columns.Clear();
                    btnLugar.Text = "1";
                    lblGarcom.Text = "";
                    lblMesa.Text = "";
                    lblNomeGarcom.Text = "";
                    StatusPesquisa = enmStatusPesquisa.GENERO;
                    listPesquisaGen.Clear();
                    generosEmMemoria.Clear();
                    gruposEmMemoria.Clear();
                    produtosEmMemoria.Clear();
                    lstProdutosVenda.Clear();
                    // LimparItensPedido clears the rows and lstProdutosVenda; ped was already
                    // cleared above, which keeps the three parallel lists empty together.
                    LimparItensPedido();
                    PreencherListasDeGenGrpSubGrpEmMemoria(-1);
                    PreencherGridDeListaDeGenGrpSubGrEmMemoria();
                    // AbreMesa has to run before CarregaNomeGarcom, because the name query reads
                    // the waiter code that AbreMesa writes into lblGarcom.
                    AbreMesa();
                    CarregaNomeGarcom();
                    totalDestePedido = 0;
                    MontarGridItensPedido();
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("Função : FinalizarPedido()", e);
            }
        }
        
        /// <summary>
        /// ListView.Clear removes both the rows and the columns, so the columns are added again
        /// every time. At 800x600 or smaller the fixed widths are used; larger forms scale each
        /// column from the list's current width.
        /// </summary>
        private void MontarGridItensPedido() {
            //Preenche as colunas
            int w = ListaPedido.Size.Width;
            // C# has no octal literals, so 045 is simply forty-five; the leading zeros only line
            // the digits up.
            int c1 = 045;
            int c2 = 096;
            int c3 = 154;
            int c4 = 040;
            int c5 = 108;

            ListaPedido.Clear();
            // The test uses the form size, while w is the order list's own width, read before
            // Clear. RedimensionarLayout has to run first for w to reflect the resized list.
            if (this.Size.Width <= 800 && this.Size.Height <= 600) {
                ListaPedido.Columns.Add("colQtde", "Qtde", c1);
                ListaPedido.Columns.Add("colCod", "Código", c2);
                ListaPedido.Columns.Add("colDescricao", "Descrição", c3);
                ListaPedido.Columns.Add("colLugar", "Lugar", c4);
                ListaPedido.Columns.Add("colObs", "Observação", c5);
            }
            else {
                double p = 0;
                // The percentage uses integer division: 45*100/437 = 10. With w = 1024 the widths
                // come out as ceil(102.4)=103, then 216, 359, 93 and 246, from percentages 21, 35,
                // 9 and 24.
                p = ((c1 * 100) / 437);
                double v1 = (w * p) / 100;
                v1 = Math.Ceiling(v1);

                p = ((c2 * 100) / 437);
                double v2 = (w * p) / 100;
                v2 = Math.Ceiling(v2);

                p = ((c3 * 100) / 437);
                double v3 = (w * p) / 100;
                v3 = Math.Ceiling(v3);

                p = ((c4 * 100) / 437);
                double v4 = (w * p) / 100;
                v4 = Math.Ceiling(v4);

                p = ((c5 * 100) / 437);
                double v5 = (w * p) / 100;
                v5 = Math.Ceiling(v5);

                // Those five widths sum to 1017, so d = 7 is added to the observation column,
                // which becomes 253 and fills the list exactly. If the rounding overshoots, d is
                // negative and that column shrinks instead.
                int s = Draberix.Class.ConvertValue.ToInt(v1 + v2 + v3 + v4 + v5);
                int d = w - s;
                v5 = v5 + d;

                ListaPedido.Columns.Add("colQtde", "Qtde", Draberix.Class.ConvertValue.ToInt(v1));
                ListaPedido.Columns.Add("colCod", "Código", Draberix.Class.ConvertValue.ToInt(v2));
                ListaPedido.Columns.Add("colDescricao", "Descrição", Draberix.Class.ConvertValue.ToInt(v3));
                ListaPedido.Columns.Add("colLugar", "Lugar", Draberix.Class.ConvertValue.ToInt(v4));
                ListaPedido.Columns.Add("colObs", "Observação", Draberix.Class.ConvertValue.ToInt(v5));
            }
        }
        
        /// <summary>
        /// Removes the row selected in the order list, not necessarily the last one. With no
        /// selection, SelectedIndices[0] throws into the catch and nothing is removed. A row that
        /// belongs to a montage takes every piece of that montage with it.
        /// </summary>
        private void ApagaUltimo() {
            int iPedido = 0;
            if (ListaPedido.Items.Count > 0) {
                try {
                    int index = this.ListaPedido.SelectedIndices[0];
                    // idxMontagem 0 marks a plain row; any other value groups the pieces of one
                    // montage.
                    int idMontagem = ped[index].idxMontagem;
                    if (idMontagem != 0) {
                        string fracao = ped[index].fracaoMont;
                        int idxMontagem = ped[index].idxMontagem; //Excluir o total de deferentes produtos da montagem
                        // ii is set from the selected row's stored fraction and counts all pieces
                        // here ("1/3" gives 3), unlike IncluirListaPedido, where it counts only
                        // the pieces still to add. The loop stops at the first row with the same
                        // montage number.
                        for (int i = 0; i < ListaPedido.Items.Count; i++) {
                            if (fracao == "1/2")
                                ii = 2;
                            else if (fracao == "1/3")
                                ii = 3;
                            else if (fracao == "1/4")
                                ii = 4;
                            else if (fracao == "1/6")
                                ii = 6;
                            else if (fracao == "1/8")
                                ii = 8;

                            if (ped[i].idxMontagem == idxMontagem) {
                                iPedido = i; break;
                            }
                        }
                        // Removing at the same index ii times deletes a block of adjacent rows,
                        // because later rows shift down after each removal. This relies on a
                        // montage's pieces being added one after another while BloqueiaComponentes
                        // keeps the other entry buttons disabled.
                        for (int i = 0; i < ii; i++) {
                            ped.RemoveAt(iPedido);
                            lstProdutosVenda.RemoveAt(iPedido);
                            ListaPedido.Items.RemoveAt(iPedido);
                            //Habilita Controles
                            btnMontagemMenos.Enabled = true;
                            // Re-enabling the controls and clearing montando lets a partly entered
                            // montage be dropped and normal entry resume.
                            btnMontagemMais.Enabled = true;
                            btnMontagem.Enabled = true;
                            lblQtdeAdd.Text = "1";
                            btnGeneros.Enabled = true;
                            btnFecharPedido.Enabled = true;
                            btnMontagem.ImageIndex = 0;
                            listPesquisaProd.Clear();
                            montando = false;
                        }

                    }
                    else {
                        // Takes this item's quantity times its price back from totalDestePedido.
                        // Assembly rows do not go through this.
                        totalDestePedido -= ped[index].Qtde * lstProdutosVenda[index].vlrvenda;
                        ped.RemoveAt(index);
                        lstProdutosVenda.RemoveAt(index);
                        ListaPedido.Focus();
                        ListaPedido.Items.RemoveAt(index);
                    }
                    // Reselects the last remaining row so that the next delete or observation has
                    // a target.
                    if (ListaPedido.Items.Count != 0) {
                        ListaPedido.SelectedIndices.Add(ListaPedido.Items.Count - 1);
                    }
                }
                catch (Exception e) {
                    Global.logEvt.Save("Função : ApagaUltimo()", e);
                }
            }

            lblQtdeItens.Text = ("Itens: " + ListaPedido.Items.Count.ToString());
        }
        
        /// <summary>
        /// Puts the quantity back to a whole 1 with the whole-item image, which also ends montage
        /// mode as far as EstaMontandoItem is concerned.
        /// </summary>
        private void ResetaMontagem() {
            btnMontagem.ImageIndex = 0;
            lblQtdeAdd.Text = "1";
        }
        
        /// <summary>
        /// Fills the in-memory list for the current level. filtro is -1 for everything, or the
        /// index of the tapped tile in the list of the level above. Genres are appended and need an
        /// empty list, while groups and subgroups clear their list themselves.
        /// </summary>
        private void PreencherListasDeGenGrpSubGrpEmMemoria(int filtro) {
            try {
                string codGen = "";
                string codGrp = "";
                System.Data.DataSet q;
                // This parameter picks between two sets of queries. With it off, the queries have
                // no ORDER BY and only the genre and group levels are loaded here. With it on,
                // results are sorted by description and the subgroup level is handled as well.
                bool prodExibirNoPRILANOPorProdAbaixo1 = Global.dB.Dados.SQL("SELECT BARRA_PROD_ESTQ_ABAIXO_1 FROM PARAM_PDV_GERAL").ToBool();
                if (!prodExibirNoPRILANOPorProdAbaixo1) {
                    if (StatusPesquisa == enmStatusPesquisa.GENERO) {
                        if (filtro == -1)
                            codGen = "%";
                        else
                            codGen = generosEmMemoria[filtro].codGenero.ToString();

                        // LIKE with "%" matches every genre code. A concrete code has no wildcard,
                        // so it matches only that code.
                        q = Global.dB.Dados.AsDataset(" SELECT CODGENERO"
                                                        + ", DESCRICAO AS EXIB"
                                                        + " FROM CDGENEROS"
                                                        + " WHERE INATIVO = 'N' " +
                                                        " AND CODGENERO LIKE '" + codGen + "'" +
                                                        " AND USA_NO_PRILANO = 'S'");

                        // Entries are written at index i from 0, which is only correct when
                        // generosEmMemoria starts out empty.
                        for (int i = 0; i < q.Tables[0].Rows.Count; i++) {
                            generosEmMemoria.Add(new Genero());
                            generosEmMemoria[i].codGenero = Draberix.Class.ConvertValue.ToInt("CODGENERO", i, q);
                            generosEmMemoria[i].descricao = Draberix.Class.ConvertValue.ToString("EXIB", i, q);
                        }
                    }
                    else if (StatusPesquisa == enmStatusPesquisa.GRUPO) {

                        if (filtro == -1)
                            codGen = "%";
                        else
                            codGen = this.generosEmMemoria[filtro].codGenero.ToString();
                        q = Global.dB.Dados.AsDataset(" SELECT CODGRUPO"
                                                        + ",CODGENERO"
                                                        + ", GRUPO AS EXIB"
                                                        + " FROM CDGRUPOS"
                                                        + " WHERE INATIVO = 'N' " +
                                                        " AND CODGENERO LIKE '" + codGen + "'" +
                                                        " AND USA_NO_PRILANO ='S'");

                        // The old groups are cleared only when the query returned rows. With no
                        // rows, the list keeps its previous content.
                        if ((q.Tables.Count > 0) && (q.Tables[0].Rows.Count > 0))
                            gruposEmMemoria.Clear();

                        for (int i = 0; i < q.Tables[0].Rows.Count; i++) {
                            gruposEmMemoria.Add(new Grupo());
                            // The genre code is copied from the tapped genre rather than read from
                            // the query's CODGENERO column.
                            gruposEmMemoria[i].codGenero = generosEmMemoria[filtro].codGenero;
                            gruposEmMemoria[i].codGrupo = Draberix.Class.ConvertValue.ToInt("CODGRUPO", i, q);
                            gruposEmMemoria[i].descricao = Draberix.Class.ConvertValue.ToString("EXIB", i, q);
                        }
                    }

                }
                else {
                    if (StatusPesquisa == enmStatusPesquisa.GENERO) {
                        if (filtro == -1)
                            codGen = "%";
                        else
                            codGen = generosEmMemoria[filtro].codGenero.ToString();

                        q = Global.dB.Dados.AsDataset(" SELECT CODGENERO"
                                                        + ", DESCRICAO AS EXIB"
                                                        + " FROM CDGENEROS"
                                                        + " WHERE INATIVO = 'N' " +
                                                        " AND CODGENERO LIKE '" + codGen + "'" +
                                                        " AND USA_NO_PRILANO = 'S' " +
                                                        " ORDER BY DESCRICAO ");

                        for (int i = 0; i < q.Tables[0].Rows.Count; i++) {
                            generosEmMemoria.Add(new Genero());
                            generosEmMemoria[i].codGenero = Draberix.Class.ConvertValue.ToInt("CODGENERO", i, q);
                            generosEmMemoria[i].descricao = Draberix.Class.ConvertValue.ToString("EXIB", i, q);
                        }
                    }
                    else if (StatusPesquisa == enmStatusPesquisa.GRUPO) {
                        if (filtro == -1)
                            codGen = "%";
                        else
                            codGen = this.generosEmMemoria[filtro].codGenero.ToString();
                        q = Global.dB.Dados.AsDataset(" SELECT CODGRUPO"
                                                        + ",CODGENERO"
                                                        + ", GRUPO AS EXIB"
                                                        + " FROM CDGRUPOS"
                                                        + " WHERE INATIVO = 'N' " +
                                                        " AND CODGENERO LIKE '" + codGen + "'" +
                                                        " AND USA_NO_PRILANO = 'S' " +
                                                        " ORDER BY GRUPO ");

                        if ((q.Tables.Count > 0) && (q.Tables[0].Rows.Count > 0))
                            gruposEmMemoria.Clear();

                        for (int i = 0; i < q.Tables[0].Rows.Count; i++) {
                            gruposEmMemoria.Add(new Grupo());
                            gruposEmMemoria[i].codGenero = generosEmMemoria[filtro].codGenero;
                            gruposEmMemoria[i].codGrupo = Draberix.Class.ConvertValue.ToInt("CODGRUPO", i, q);
                            gruposEmMemoria[i].descricao = Draberix.Class.ConvertValue.ToString("EXIB", i, q);
                        }
                    }
                    else if (StatusPesquisa == enmStatusPesquisa.SUBGRUPO) {
                        if (filtro == -1)
                            codGen = "%";
                        else {
                            // If subgroups are already in memory, filtro indexes them. Otherwise
                            // it is the index of the tapped group, as happens right after
                            // VerificaStatus clears subGruposEmMemoria.
                            if (this.subGruposEmMemoria.Count >= 1) {
                                codGen = this.subGruposEmMemoria[filtro].codGenero.ToString();
                                codGrp = this.subGruposEmMemoria[filtro].codGrupo.ToString();
                            }
                            else {
                                codGen = this.gruposEmMemoria[filtro].codGenero.ToString();
                                codGrp = this.gruposEmMemoria[filtro].codGrupo.ToString();
                            }
                        }

                        q = Global.dB.Dados.AsDataset(" SELECT CODSUBGRUPO"
                                                        + ", CODGRUPO"
                                                        + ",CODGENERO"
                                                        + ", DESCRICAO AS EXIB"
                                                        + " FROM CDSUBGRUPOS"
                                                        + " WHERE INATIVO = 'N' " +
                                                        " AND CODGENERO LIKE '" + codGen + "'" +
                                                        " AND CODGRUPO LIKE '" + codGrp + "'" +
                                                        " ORDER BY DESCRICAO ");

                        // Both branches clear the list, so it is emptied before the refill
                        // whatever the query returned.
                        if ((q.Tables.Count > 0) && (q.Tables[0].Rows.Count > 0))
                            subGruposEmMemoria.Clear();
                        else
                            subGruposEmMemoria.Clear();

                        for (int i = 0; i < q.Tables[0].Rows.Count; i++) {
                            subGruposEmMemoria.Add(new SubGrupo());
                            // The genre code comes from the filter string built above, not from
                            // the query row.
                            subGruposEmMemoria[i].codGenero = Draberix.Class.ConvertValue.ToInt(codGen); ;
                            subGruposEmMemoria[i].codGrupo = Draberix.Class.ConvertValue.ToInt("CODGRUPO", i, q);
                            subGruposEmMemoria[i].codSubGrupo = Draberix.Class.ConvertValue.ToInt("CODSUBGRUPO", i, q);
                            subGruposEmMemoria[i].descricao = Draberix.Class.ConvertValue.ToString("EXIB", i, q);
                        }
                    }
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("preencheListas", e);
            }
        }
        
        /// <summary>
        /// Redraws the left tile list from the in-memory list of the current level. Each tile shows
        /// the description with the code as a second column, and ImageIndex 0, 1 or 2 picks the
        /// genre, group or subgroup image from imageList1.
        /// </summary>
        private void PreencherGridDeListaDeGenGrpSubGrEmMemoria() {
            try {
                if (StatusPesquisa == enmStatusPesquisa.GENERO) {
                    if (generosEmMemoria.Count > 0) {
                        listPesquisaGen.Clear();
                        listPesquisaGen.AddColumn("EXIB", "EXIB");
                        listPesquisaGen.AddColumn("COD", "CODGENERO");
                        ListView.ListViewItemCollection itens = listPesquisaGen.Items;
                        // The tile width is resized before items are added; that resize needs a
                        // non-empty list, which the Count checks around these calls guarantee.
                        redimensionaTileListPesquisaGen();
                        for (int i = 0; i < generosEmMemoria.Count; i++) {
                            ListViewItem itm = new ListViewItem(new string[] { Draberix.Class.ConvertValue.ToString(generosEmMemoria[i].descricao),
                                                                                Draberix.Class.ConvertValue.ToString(generosEmMemoria[i].codGenero)});
                            itm.ImageIndex = 0;
                            itens.Add(itm);
                        }
                    }
                }
                else if (StatusPesquisa == enmStatusPesquisa.GRUPO) {

                    // An empty group level falls back to the genre level and redraws it. The
                    // recursion is only one level deep, because the GENERO branch never calls this
                    // method again.
                    if (gruposEmMemoria.Count == 0) {
                        gruposEmMemoria.Clear();
                        listPesquisaGen.Clear();
                        StatusPesquisa = enmStatusPesquisa.GENERO;
                        PreencherGridDeListaDeGenGrpSubGrEmMemoria();
                    }
                    else {
                        listPesquisaGen.Clear();
                        listPesquisaGen.AddColumn("EXIB", "EXIB");
                        listPesquisaGen.AddColumn("COD", "CODGRUPO");
                        ListView.ListViewItemCollection itens = listPesquisaGen.Items;
                        redimensionaTileListPesquisaGen();
                        for (int i = 0; i < gruposEmMemoria.Count; i++) {
                            ListViewItem itm = new ListViewItem(new string[] { Draberix.Class.ConvertValue.ToString(gruposEmMemoria[i].descricao),
                                                                                Draberix.Class.ConvertValue.ToString(gruposEmMemoria[i].codGrupo ) });
                            itm.ImageIndex = 1;
                            itens.Add(itm);
                        }
                    }
                }
                else if (StatusPesquisa == enmStatusPesquisa.SUBGRUPO) {

                    // An empty subgroup level also clears the groups and returns to the genre
                    // tiles, so the next tap starts again from a genre.
                    if (subGruposEmMemoria.Count == 0) {
                        gruposEmMemoria.Clear();
                        listPesquisaGen.Clear();
                        StatusPesquisa = enmStatusPesquisa.GENERO;
                        PreencherGridDeListaDeGenGrpSubGrEmMemoria();
                    }
                    else {
                        listPesquisaGen.Clear();
                        listPesquisaGen.AddColumn("EXIB", "EXIB");
                        listPesquisaGen.AddColumn("COD", "CODSUBGRUPO");
                        ListView.ListViewItemCollection itens = listPesquisaGen.Items;
                        redimensionaTileListPesquisaGen();
                        for (int i = 0; i < this.subGruposEmMemoria.Count; i++) {
                            ListViewItem itm = new ListViewItem(new string[] { Draberix.Class.ConvertValue.ToString(subGruposEmMemoria[i].descricao),
                                                                                Draberix.Class.ConvertValue.ToString(subGruposEmMemoria[i].codSubGrupo) });
                            itm.ImageIndex = 2;
                            itens.Add(itm);
                        }
                    }
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("preencheGrid", e);
            }
        }
        
        /// <summary>
        /// Returns the genre's USA_NO_PRILANO column read as a boolean, and false if the query
        /// fails.
        /// </summary>
        private bool exibeGenero(enmStatusPesquisa enmStatusPesquisa, int codgenero)
        {
            try {
                string sql = "SELECT USA_NO_PRILANO FROM CDGENEROS WHERE CODGENERO = '" + codgenero.ToString() + "'";
                return Global.dB.Dados.SQL(sql).ToBool();
            }
            catch (Exception e) {
                Global.logEvt.Save("Função : ExibeGenero(enmStatusPesquisa enmStatusPesquisa, int codgenero)", e);
            }
            return false;
        }
        
        /// <summary>
        /// Same check for a group within a genre. It starts at true, so a failed query leaves the
        /// group visible.
        /// </summary>
        private bool exibeGrupo(enmStatusPesquisa enmStatusPesquisa, int codgenero, int codgrupo)
        {
            bool grupo = true;
            try {
                string sql = " SELECT USA_NO_PRILANO FROM CDGRUPOS WHERE CODGRUPO = '" + codgrupo.ToString() + "'"
                                                                    + " AND CODGENERO = '" + codgenero.ToString() + "'";

                grupo = Global.dB.Dados.SQL(sql).ToBool();
            }
            catch (Exception e) {
                Global.logEvt.Save("exibeGrupo", e);
            }
            return grupo;
        }
        
        /// <summary>
        /// Redraws the product tiles from produtosEmMemoria between BeginUpdate and EndUpdate so
        /// the list repaints once. When the list is empty the tiles stay as PreencheProduto left
        /// them, already cleared.
        /// </summary>
        private void PreencheGridProd() {
            try {
                listPesquisaProd.BeginUpdate();
                if (produtosEmMemoria.Count > 0) {
                    listPesquisaProd.Clear();
                    listPesquisaProd.AddColumn("EXIB", "EXIB");
                    listPesquisaProd.AddColumn("COD", "CODGRUPO");
                    ListView.ListViewItemCollection itens = listPesquisaProd.Items;
                    redimensionaTileListPesquisaProd();
                    for (int i = 0; i < produtosEmMemoria.Count; i++) {
                        ListViewItem itm = new ListViewItem(new string[] { Draberix.Class.ConvertValue.ToString(produtosEmMemoria[i].descricao),
                                                                            Draberix.Class.ConvertValue.ToString(produtosEmMemoria[i].codBarra ) });
                        // ImageIndex 3 is the product image in imageList2, the list assigned to
                        // this control in the designer.
                        itm.ImageIndex = 3;
                        itens.Add(itm);
                    }

                    if (listPesquisaProd.CanFocus)
                        listPesquisaProd.Focus();
                }
                listPesquisaProd.EndUpdate();
            }
            catch (Exception e) {
                Global.logEvt.Save("Função : PreencheGridProd", e);
            }

        }
        
        /// <summary>
        /// Decides whether a product gets a tile. It looks the product up into p, then requires its
        /// genre's USA_NO_PRILANO flag and, if it has a group and the genre passed, the group's
        /// flag too. A product with genre code 0 is shown, and a failing query keeps the current
        /// value.
        /// </summary>
        private bool exibeProduto(Prod p, string CodBarra)
        {
            bool retorno = true;
            try {
                var buscaProd = new Draberix.Solus.FindProd(Global.dB.Dados, Global.dB.dbU);
                buscaProd.BuscaProduto(ref p, CodBarra);
                if (p.CodGenero != 0) {
                    string sql = " SELECT USA_NO_PRILANO FROM CDGENEROS "
                                   + " WHERE CODGENERO = '" + p.CodGenero.ToString() + "'";
                    retorno = Global.dB.Dados.SQL(sql).ToBool();
                    if ((p.CodGrupo != 0) && retorno == true) {
                        sql = " SELECT USA_NO_PRILANO FROM CDGRUPOS "
                                    + " WHERE CODGRUPO = '" + p.CodGrupo.ToString() + "'"
                                    + " AND CODGENERO = '" + p.CodGenero.ToString() + "'";

                        retorno = Global.dB.Dados.SQL(sql).ToBool();
                    }
                }
            }
            catch (Exception ex) {
                Global.logEvt.Save("exibeProduto", ex);
            }



            return retorno;
        }
        
        /// <summary>
        /// Loads sellable active products of one genre, or of all genres when given -1, into
        /// produtosEmMemoria, filtering each row through exibeProduto. Each row costs one lookup
        /// plus up to two flag queries.
        /// </summary>
        private void PreencheProduto(int codgenero) {
            try {
                string genTratado;
                this.listPesquisaProd.Clear();
                produtosEmMemoria.Clear();

                if (codgenero == -1)
                    genTratado = "%";
                else
                    genTratado = codgenero.ToString();
                DataSet produtos = Global.dB.Dados.AsDataset(" SELECT P.CODBARRA"
                                       + ", P.DESCRICAO AS EXIB"
                                       + ", P.CODGENERO"
                                       + ", P.CODGRUPO "
                                       + ",P.CODSUBGRUPO " +
                                       " FROM CDPRODUTOS P " +
                                       " INNER JOIN CDTIPOPRODUTO TP " +
                                       " ON P.CODTIPOPRODUTO = TP.CODTIPOPRODUTO " +
                                       " WHERE P.INATIVO = 'N' " +
                                       " AND CODGENERO LIKE " + Global.dB.dbU.QuotedStr(genTratado) +
                                       " AND TP.VENDE = 'S'");

                // One Prod instance is reused for every row; BuscaProduto refills it by ref each
                // time.
                var prod = new Prod();
                if (produtos.Tables.Count > 0 && produtos.Tables[0].Rows.Count > 0) {
                    for (int i = 0; i < produtos.Tables[0].Rows.Count; i++) {
                        if (exibeProduto(prod, Draberix.Class.ConvertValue.ToString("CODBARRA", i, produtos))) {
                            produtosEmMemoria.Add(new Produto());
                            // Entries are appended only for products that pass exibeProduto, so
                            // the last index is used instead of the row index i.
                            produtosEmMemoria[produtosEmMemoria.Count - 1].codBarra = Draberix.Class.ConvertValue.ToString("CODBARRA", i, produtos);
                            produtosEmMemoria[produtosEmMemoria.Count - 1].descricao = Draberix.Class.ConvertValue.ToString("EXIB", i, produtos);
                        }
                    }        
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("preencheProduto", e);
            }
        }
        
        /// <summary>
        /// Same as the genre overload but narrowed to one group and sorted by description, which is
        /// the order the tiles appear in.
        /// </summary>
        private void PreencheProduto(int codgenero, int codgrupo) {
            try {
                listPesquisaProd.Clear();
                this.produtosEmMemoria.Clear();
                DataSet produtos = Global.dB.Dados.AsDataset(" SELECT P.CODBARRA"
                                        + ", P.DESCRICAO AS EXIB"
                                        + " FROM CDPRODUTOS P "
                                       + " INNER JOIN CDTIPOPRODUTO TP"
                                       + "  ON P.CODTIPOPRODUTO = TP.CODTIPOPRODUTO "
                                       + " WHERE P.INATIVO = 'N' " +
                                       " AND CODGENERO LIKE " + Global.dB.dbU.QuotedStr(codgenero.ToString()) +
                                       " AND CODGRUPO LIKE " + Global.dB.dbU.QuotedStr(codgrupo.ToString()) +
                                       " AND TP.VENDE = 'S' ORDER BY EXIB");
                var prod = new Prod();
                for (int i = 0; i < produtos.Tables[0].Rows.Count; i++) {
                    if (exibeProduto(prod, Draberix.Class.ConvertValue.ToString("CODBARRA", i, produtos))) {
                        this.produtosEmMemoria.Add(new Produto());
                        this.produtosEmMemoria[produtosEmMemoria.Count - 1].codBarra = Draberix.Class.ConvertValue.ToString("CODBARRA", i, produtos);
                        this.produtosEmMemoria[produtosEmMemoria.Count - 1].descricao = Draberix.Class.ConvertValue.ToString("EXIB", i, produtos);
                    }
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("preencheProduto", e);
            }
        }
        
        /// <summary>
        /// Narrows further to one subgroup; otherwise it behaves like the group overload.
        /// </summary>
        private void PreencheProduto(int codgenero, int codgrupo, int codsubgrupo) {
            try {
                listPesquisaProd.Clear();
                this.produtosEmMemoria.Clear();
                DataSet produtos = Global.dB.Dados.AsDataset(" SELECT P.CODBARRA"
                                        + ", P.DESCRICAO AS EXIB"
                                        + " FROM CDPRODUTOS P "
                                       + " INNER JOIN CDTIPOPRODUTO TP "
                                       + " ON P.CODTIPOPRODUTO = TP.CODTIPOPRODUTO "
                                       + " WHERE P.INATIVO = 'N' " +
                                       " AND CODGENERO LIKE " + Global.dB.dbU.QuotedStr(codgenero.ToString()) +
                                       " AND CODGRUPO LIKE " + Global.dB.dbU.QuotedStr(codgrupo.ToString()) +
                                       " AND CODSUBGRUPO LIKE " + Global.dB.dbU.QuotedStr(codsubgrupo.ToString()) +
                                       " AND TP.VENDE = 'S' ORDER BY EXIB");
                var prod = new Prod();
                for (int i = 0; i < produtos.Tables[0].Rows.Count; i++) {
                    if (exibeProduto(prod, Draberix.Class.ConvertValue.ToString("CODBARRA", i, produtos))) {
                        this.produtosEmMemoria.Add(new Produto());
                        this.produtosEmMemoria[produtosEmMemoria.Count - 1].codBarra = Draberix.Class.ConvertValue.ToString("CODBARRA", i, produtos);
                        this.produtosEmMemoria[produtosEmMemoria.Count - 1].descricao = Draberix.Class.ConvertValue.ToString("EXIB", i, produtos);
                    }
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("preencheProduto", e);
            }
        }
        
        /// <summary>
        /// Handles a tap on the left list: advances StatusPesquisa and, from the group level down,
        /// loads the products for the tapped entry. The caller refills the left list afterwards.
        /// montado switches product loading to the fractionable variants.
        /// </summary>
        private void VerificaStatus(int idxSelected) {
            try {
                decimal nTotal = Draberix.Class.ConvertValue.ToDecimal(lblQtdeAdd.Text);
                decimal Valor = Math.Floor(nTotal);
                decimal Subtracao = nTotal - Valor;
                // A montage is assumed when the label shows a fraction, or when a typed quantity
                // has a decimal part, for example "2.500", whose floor leaves 0.5.
                bool montado = EstaMontandoItem() || Subtracao != 0;

                if (StatusPesquisa == enmStatusPesquisa.GENERO) {
                    StatusPesquisa = enmStatusPesquisa.GRUPO;
                    // Only the level changes here; RefazPesquisa loads the groups of this genre
                    // next.
                    int idGen = this.generosEmMemoria[idxSelected].codGenero;

                }
                else if (StatusPesquisa == enmStatusPesquisa.GRUPO) {
                    subGruposEmMemoria.Clear();
                    // This query only tests whether the group has subgroups. Its rows are not
                    // stored, and subGruposEmMemoria is refilled by the caller.
                    DataSet q = Global.dB.Dados.AsDataset(" SELECT CODSUBGRUPO "
                                                        + ", CODGRUPO"
                                                        + ",CODGENERO"
                                                        + ", DESCRICAO AS EXIB"
                                                        + " FROM CDSUBGRUPOS"
                                                        + " WHERE INATIVO = 'N' " +
                                                        " AND CODGENERO LIKE '" + this.gruposEmMemoria[idxSelected].codGenero.ToString() + "'" +
                                                        " AND CODGRUPO LIKE '" + this.gruposEmMemoria[idxSelected].codGrupo.ToString() + "'" +
                                                        " ORDER BY DESCRICAO ");

                    // If the group has subgroups, the level becomes SUBGRUPO when the
                    // subgroup-search setting is on and PRODUTO when it is off. Without subgroups
                    // the level stays GRUPO.
                    if ((q.Tables.Count > 0) && (q.Tables[0].Rows.Count > 0)) {
                        if (Global.dB.par.Touch.UsaPesquisaSubGrupo)

                            StatusPesquisa = enmStatusPesquisa.SUBGRUPO;
                        else
                            StatusPesquisa = enmStatusPesquisa.PRODUTO;

                    }

                    // The tapped group's products are loaded and shown straight away, whatever
                    // level the list moves to.
                    int idGrp = gruposEmMemoria[idxSelected].codGrupo;
                    int idGen = gruposEmMemoria[idxSelected].codGenero;
                    if (montado) {
                        PreencheProdutoFracionado(idGen, idGrp);
                    }
                    else {
                        PreencheProduto(idGen, idGrp);
                    }

                    PreencheGridProd();
                }
                else if (StatusPesquisa == enmStatusPesquisa.SUBGRUPO) {
                    // A subgroup tap keeps the level at SUBGRUPO and only refreshes the product
                    // tiles.
                    int idSGrp = subGruposEmMemoria[idxSelected].codSubGrupo;
                    int idGrp = subGruposEmMemoria[idxSelected].codGrupo;
                    int idGen = subGruposEmMemoria[idxSelected].codGenero;
                    if (montado) {
                        // The fractionable path uses the two-argument overload, so a montage lists
                        // the whole group's fractionable products instead of just the subgroup's.
                        PreencheProdutoFracionado(idGen, idGrp);
                    }
                    else {
                        PreencheProduto(idGen, idGrp, idSGrp);
                    }
                    PreencheGridProd();
                }
                else if (StatusPesquisa == enmStatusPesquisa.PRODUTO) {
                    int idSGrp = 0;
                    int idGrp = 0;
                    int idGen = 0;

                    // At PRODUTO level the tap index refers to subgroups if any are in memory, and
                    // otherwise to groups.
                    if (subGruposEmMemoria.Count > 0) {
                        idSGrp = subGruposEmMemoria[idxSelected].codSubGrupo;
                        idGrp = subGruposEmMemoria[idxSelected].codGrupo;
                        idGen = subGruposEmMemoria[idxSelected].codGenero;
                    }
                    else {
                        idGrp = gruposEmMemoria[idxSelected].codGrupo;
                        idGen = gruposEmMemoria[idxSelected].codGenero;
                    }
                    if (montado) {
                        if (subGruposEmMemoria.Count > 0)
                            PreencheProdutoFracionado(idGen, idGrp, idSGrp);
                        else
                            PreencheProdutoFracionado(idGen, idGrp);
                    }
                    else {
                        if (subGruposEmMemoria.Count > 0)
                            PreencheProduto(idGen, idGrp, idSGrp);
                        else
                            PreencheProduto(idGen, idGrp);
                    }
                    PreencheGridProd();
                }
            }

            catch (Exception e) {
                Global.logEvt.Save("VerificaStatus", e);
            }
        }
        
        /// <summary>
        /// Enables or disables the montage, close, genre, delete and barcode buttons together. The
        /// seat, observation and menu buttons are left alone, and so is the product list, which
        /// still has to accept montage pieces.
        /// </summary>
        private void BloqueiaComponentes(bool bloqueia) {
            btnMontagemMenos.Enabled = !bloqueia;
            btnMontagemMais.Enabled = !bloqueia;
            btnMontagem.Enabled = !bloqueia;
            btnFecharPedido.Enabled = !bloqueia;
            btnGeneros.Enabled = !bloqueia;
            btnApagaUltimo.Enabled = !bloqueia;
            btnPesquisaCodBarras.Enabled = !bloqueia;
        }
        
        /// <summary>
        /// True only for the five fraction labels. Typed decimal quantities such as "0.500" do not
        /// count here, although VerificaStatus treats them as fractional.
        /// </summary>
        private bool EstaMontandoItem() {
            return (lblQtdeAdd.Text == "1/2" 
                || lblQtdeAdd.Text == "1/3" 
                || lblQtdeAdd.Text == "1/4" 
                || lblQtdeAdd.Text == "1/6" 
                || lblQtdeAdd.Text == "1/8");
        }
        
        /// <summary>
        /// Adds the tapped product tile to the order. A normal tap sells the pending quantity at
        /// once. In montage mode the first tap locks the controls and sets ii, and each later tap
        /// adds a piece until ii reaches zero.
        /// </summary>
        private void IncluirListaPedido() {
            try {
                // The tile index is used directly on produtosEmMemoria, which relies on
                // PreencheGridProd adding tiles in list order.
                string sCodBarra = produtosEmMemoria[listPesquisaProd.SelectedItems[0].Index].codBarra;

                Draberix.Solus.FindProd f = new Draberix.Solus.FindProd(Global.dB.Dados, Global.dB.dbU);
                Draberix.Solus.Prod P = new Draberix.Solus.Prod();

                if (f.BuscaProduto(ref P, sCodBarra)) {
                    decimal nPeso;
                    nPeso = 0;

                    //Solicitar Valor do produto pesável que será pesado ou digitado.
                    bool estaPesando = true;
                    // Weighing is attempted only when a scale is configured and the product is
                    // flagged for it; a cancelled weighing stops the whole addition.
                    if (Global.dB.par.Touch.BalancaInstalada && P.Flags.PegarPeso)
                        estaPesando = FluxoPegarPeso(P, out nPeso);

                    if (estaPesando) {

                        if (EstaMontandoItem()) {

                            if (montando) {
                                AdicionaPedItem(P, true);
                                // ii reaches zero when the last piece has been added. Controls are
                                // unlocked, the quantity returns to "1", and idxMont moves on so
                                // the next montage gets a new number.
                                if (ii == 0) {
                                    BloqueiaComponentes(false);
                                    lblQtdeAdd.Text = "1";
                                    idxMont += 1;
                                    btnMontagem.ImageIndex = 0;
                                    montando = false;
                                }
                            }
                            else {
                                BloqueiaComponentes(true);

                                // Trace for "1/3": ii = 2 and this first piece is sold with
                                // quantity qtdeDecimal("1/3", 2) = 0.334. The next tap also gets
                                // 0.334 and then lowers ii to 1; the third gets 0.333 and lowers
                                // ii to 0, finishing the montage with three rows.
                                if ((lblQtdeAdd.Text == "1/2"))
                                    ii = 1;
                                else if ((lblQtdeAdd.Text == "1/3"))
                                    ii = 2;
                                else if ((lblQtdeAdd.Text == "1/4"))
                                    ii = 3;
                                else if ((lblQtdeAdd.Text == "1/6"))
                                    ii = 5;
                                else if ((lblQtdeAdd.Text == "1/8"))
                                    ii = 7;

                                AdicionaPedItem(P, true);
                                // If the first piece was refused by the fraction, price or limit
                                // checks, VenderItem never set montando, so the controls are
                                // unlocked again at once.
                                if (!montando) {
                                    BloqueiaComponentes(false);
                                }
                            }
                        }
                        else {
                            // Outside a montage, a captured or typed weight takes precedence over
                            // the quantity shown in the label.
                            decimal qtdeDec = (nPeso > 0) ? nPeso : qtdeDecimal(lblQtdeAdd.Text, ii);
                            AdicionaPedItem(P, qtdeDec, true);
                        }
                    }
                }
                lblQtdeItens.Text = ("Itens: " + ListaPedido.Items.Count.ToString());
                if (ListaPedido.Items.Count > 0)
                    ListaPedido.EnsureVisible(ListaPedido.Items.Count - 1);

            }
            catch (Exception ex) {
                Global.logEvt.Save("IncluirListaPedido", ex);
            }
        }
        
        /// <summary>
        /// Builds the order row in column order: quantity, barcode, description, seat and
        /// observation. FecharPedido reads subitems 0, 1, 2 and 4 by these positions, and
        /// btnObservacao_MouseUp writes the last one.
        /// </summary>
        private void ItemAddListProdutos(Pedido pedido) {
            try {
                var itm = new ListViewItem();
                itm.Text = pedido.Qtde.ToString(); //Quantidade
                itm.SubItems.Add(pedido.codBarra);//Código
                itm.SubItems.Add(pedido.descricao);//Descrição
                itm.SubItems.Add(pedido.Lugar.ToString());//Lugar
                itm.SubItems.Add(pedido.Obs.ToString());//Observação

                ListaPedido.Items.Add(itm);
            }
            catch (Exception e) {
                Global.logEvt.Save("itemAddListProdutos", e);
            }
        }
        
        /// <summary>
        /// Applies the comanda value limit only when that setting is on, and shows a notification
        /// when the item would go over it.
        /// </summary>
        private bool ultrapassouValorLimiteComanda(decimal qtde, Prod P)
        {
            try {
                if (Global.dB.par.Touch.UsaValorLimiteComanda) //Verifica se usa valor limite
                {
                    if (ultrapassouValorLimite(qtde, P)) {
                        FNC.ExibeNotificacao(this, "O valor ultrapassou o limite da " + Global.tituloMesaComanda + "!");
                        return true;
                    }

                }
            }
            catch (Exception e) {
                Global.logEvt.Save("ultrapassouValorLimiteComanda", e);
            }
            return false;
        }
        
        /// <summary>
        /// Treats a zero or negative price as missing, with a separate message for each. A true
        /// result makes the caller ask for a price by hand.
        /// </summary>
        private bool produtoPrecoNegativo(decimal vlrVenda) {
            try {
                if (vlrVenda <= 0) {
                    if (vlrVenda < 0)
                        FNC.ExibeNotificacao(this, "Produto com preço negativo!");
                    else if (vlrVenda == 0)
                        FNC.ExibeNotificacao(this, "Produto sem preço!");
                    return true;
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("produtoPrecoNegativo", e);
            }

            return false;
        }
        
        /// <summary>
        /// Splits a quantity into unit rows. For 3.5 it sells three rows of quantity 1 and then one
        /// row of 0.5 with VlrTotal = VlrVenda * 0.5. The passed product's Qtde is changed in
        /// place.
        /// </summary>
        private void ExplodirItensVenda(Prod clsProd) {
            int qtdNovItens = Draberix.Class.ConvertValue.ToInt(Math.Floor(clsProd.Qtde));
            decimal frac0 = 0;
            frac0 = clsProd.Qtde - Draberix.Class.ConvertValue.ToDecimal(qtdNovItens);
            clsProd.Qtde = 1;
            //qtd inteira = insere vlrtotal=vlrvenda
            for (int i = 0; i < qtdNovItens; i++) {
                VenderItem(clsProd, false);
            }
            //qtd quebrada = insere vlrtotal
            if (frac0 > 0) {
                clsProd.Qtde = frac0;
                clsProd.VlrTotal = clsProd.VlrVenda * frac0;
                VenderItem(clsProd, false);
            }
        }
        
        /// <summary>
        /// Keeps only the digits of the configured port name, so "COM3" gives 3. A name with no
        /// digits converts an empty string.
        /// </summary>
        public int tratarPorta(string aPortaDaBalanca) {
            try {
                string digitos = "0123456789";
                string achou = "";
                string entrada = aPortaDaBalanca;
                foreach (char caracter in entrada) {
                    if (digitos.IndexOf(caracter) >= 0) {
                        achou += caracter;
                    }
                }
                return Draberix.Class.ConvertValue.ToInt(achou);
            }
            catch (Exception ex) {
                Global.logEvt.Save("Falha ao tratar a porta de comunicação com a balança!",ex);
                return 0;
            }
        }
        
        /// <summary>
        /// Método que verifica se erxistem porta
        /// </summary>
        /// <param name="porta"></param>
        /// <returns>true se encontrar</returns>
        private static bool VerificaPortaCOM(string porta) {
            // True when a serial port with this name is present, compared without regard to case.
            string[] ports = SerialPort.GetPortNames();
            if (ports.Any(x => x.Equals(porta.ToString(), StringComparison.InvariantCultureIgnoreCase))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a weight for a product flagged for weighing, outside montage mode only. If the
        /// scale returns nothing, the user may type a quantity, which is truncated to the
        /// configured digits; cancelling returns false and stops the addition.
        /// </summary>
        private bool FluxoPegarPeso(Prod P, out decimal peso) {
            peso = 0;
            bool continuarFluxo = true;
            if (!EstaMontandoItem()) {
                peso = PegarPeso(P);
                if (peso <= 0) {
                    FNC.ExibeNotificacao(this, "Não foi possível capturar o peso do produto.");
                    decimal vlrSolic;
                    DialogResult dResult;
                    vlrSolic = 0;
                    dResult = FNC.SolicitarValor(this, "Quantidade :", Global.dB.par.Geral.DigitsQtde, true, out vlrSolic);
                    if (dResult == DialogResult.OK)
                        peso = Draberix.Class.ConvertValue.ToDecimal(vlrSolic, Draberix.Class.enmCalcType.Truncate, Global.dB.par.Geral.DigitsQtde);
                    else
                        continuarFluxo = false;
                }
            }
            else {
                continuarFluxo = false;
                FNC.ExibeNotificacao(this, "Produto pesável em balança não permitido inserir na montagem.");

            }
            return continuarFluxo;
        }
        
        /// <summary>
        /// Utiliza o modo balanca P05
        /// </summary>
        private decimal PegarPeso(Prod produto) {
            // Reads a weight from the configured scale while a progress form is shown. It returns
            // 0 when the port is missing, cannot be opened, or the user gives up, and also when
            // either driver file is absent, because the thrown exception is caught below.
            string msgProcessando;
            msgProcessando = "Balança: Pesando...";

            frmProcessando frmProc = new frmProcessando(msgProcessando);

            try {
                string arquivoMarket = Directory.GetCurrentDirectory() + "\\P05.DLL";
                string arquivoPCScale = Directory.GetCurrentDirectory() + "\\PCSCALE.DLL";
                decimal peso = 0;

                // At least one of the two driver files must be in the current directory; otherwise
                // an exception is thrown, which the catch below turns into a 0 result.
                if (!File.Exists(arquivoMarket) && !File.Exists(arquivoPCScale))
                    throw new ArgumentException("Balança: Erro ao pesar o código de barras: " + produto.CodBarra + ".Não foi encontrado o arquivo P05.DLL ou PCSCALE.DLL na pasta da aplicação!");

                int iPortaBalanca = tratarPorta(Global.dB.par.Touch.BalancaPorta);
                Balancas._ModeloBalanca modeloBalanca;

                modeloBalanca = (Balancas._ModeloBalanca)Global.dB.par.Touch.BalancaTipo;

                if (VerificaPortaCOM(Global.dB.par.Touch.BalancaPorta)) {
                    frmProc.Show(this);
                    // Application.DoEvents lets the progress form paint before the blocking port
                    // calls.
                    Application.DoEvents();
                    bool portaAberta;
                    portaAberta = Balancas.PegarPeso.AbrirPorta(iPortaBalanca, 5, modeloBalanca);
                    if (portaAberta) {
                        bool ret;
                        // Captures repeatedly while the scale reports zero or less and the user
                        // answers yes to retry. A positive weight, or a no, leaves the loop and
                        // the port is closed.
                        while (true) {
                            ret = Balancas.PegarPeso.Capturar(out peso);
                            if (peso <= 0) {
                                frmPergunta pg;
                                pg = new frmPergunta();
                                pg.lblPergunta.Text = "Coloque o produto na balança!" + Environment.NewLine + "Tentar novamente?";
                                pg.TopMost = Global.TopMostForm;
                                pg.ShowDialog(this);
                                if (!pg.SouN)
                                    break;
                            }
                            else
                                break;
                        }
                        frmProc.Close();
                        Balancas.PegarPeso.FecharPorta();
                    }
                    else {
                        frmProc.Close();
                        FNC.ExibeNotificacao(this, "Não foi possível estabelecer comunicação com balança.");
                    }
                }
                else
                    FNC.ExibeNotificacao(this, "Balança: Porta serial inválida.");


                return peso;
            }
            catch (Exception ex) {
                frmProc.Close();
                Global.logEvt.Save("Erro método PegarPeso. ", ex);
                FNC.ExibeNotificacao(this, "Erro método PegarPeso.");
            }
            return 0;
        }
        
        /// <summary>
        /// Central check before selling a product: whole-quantity rule, package-in-montage rule,
        /// price, comanda limit. Packages are then expanded into component rows; other products are
        /// sold directly or split into units. Any failed check returns without adding a row.
        /// </summary>
        private void AdicionaPedItem(Prod P, decimal qtde, bool permiteMontar) {
            try {
                // nVal2 is non-zero for any fractional quantity; for 0.5 it is -0.5, so a product
                // without PermiteFracionar is refused.
                decimal nTotal = Math.Floor(qtde);
                decimal nVal2 = nTotal - qtde;
                if (nVal2 != 0 && !P.Flags.PermiteFracionar) {
                    FNC.ExibeNotificacao(this.Owner, "Produto não permite fracionar!");
                    return;
                }

                if (P.Flags.Embalagem && EstaMontandoItem()) {
                    FNC.ExibeNotificacao(this, "Produto embalagem não permitido inserir na montagem.");
                    return;
                }

                decimal vlrSolic;
                DialogResult dResult;
                
                // The sale price is fetched fresh for each addition; a zero or negative price must
                // be typed in, and cancelling drops the item.
                P.VlrVenda = FNC.GetPrecoVenda(P);
                if (produtoPrecoNegativo(P.VlrVenda)) {
                    vlrSolic = 0;
                    dResult = FNC.SolicitarValor(this, "Preço (R$) :", Global.dB.par.Geral.DigitsPrecoVenda, true, out vlrSolic);
                    if (dResult == DialogResult.OK)
                        P.VlrVenda = Draberix.Class.ConvertValue.ToDecimal(vlrSolic, Draberix.Class.enmCalcType.Truncate, Global.dB.par.Geral.DigitsPrecoVenda);
                    else
                        return;
                }

                // ultrapassouValorLimite has already added this item to totalDestePedido.
                // A refused item's quantity times its price is taken back here.
                if (ultrapassouValorLimiteComanda(qtde, P)) {
                    totalDestePedido -= qtde * P.VlrVenda;
                    return;
                }

                // A package is replaced by its component rows from CDEMBALAGEM, each with the
                // component quantity multiplied by the ordered quantity: 6 per package ordered
                // twice gives 12. The package itself gets no row.
                if (P.Flags.Embalagem) { /*Se tiver embalagem explode em itens*/
                    P.Qtde = qtde;
                    string sql = " SELECT CODBARRA_PROD AS CODBARRA, QTDE FROM CDEMBALAGEM "
                            + " WHERE CODBARRA_EMBAL = " + Global.dB.dbU.QuotedStr(P.CodBarra);

                    DataSet dtsEmbalagem = new DataSet();
                    try {
                        dtsEmbalagem = Global.dB.Dados.AsDataset(sql, "EMBALAGEM");
                    }
                    catch (Exception e1) {
                        logErros.Save("Erro ao consultar itens da embalagem!", e1);
                        return;
                    }
                    if (dtsEmbalagem.Tables[0].Rows.Count != 0) {
                        for (int i = 0; i < dtsEmbalagem.Tables[0].Rows.Count; i++) {
                            string cb = Draberix.Class.ConvertValue.ToString("CODBARRA", i, dtsEmbalagem);
                            decimal qEmbalagem = Draberix.Class.ConvertValue.ToDecimal("QTDE", i, dtsEmbalagem) * P.Qtde;
                            Prod prodTemp = new Prod();
                            prodTemp.CodBarraEmbalagem = P.CodBarra;

                            var f = new FindProd(Global.dB.Dados, Global.dB.dbU);
                            // Components are sold with permiteMontar false, so each row gets
                            // idxMontagem 0 and the quantity label returns to "1".
                            if (f.BuscaProduto(ref prodTemp, cb)) {
                                prodTemp.Qtde = qEmbalagem;
                                prodTemp.VlrVenda = FNC.GetPrecoVenda(prodTemp);
                                if (produtoPrecoNegativo(prodTemp.VlrVenda)) {
                                    vlrSolic = 0;
                                    dResult = FNC.SolicitarValor(this, "Preço (R$) :", Global.dB.par.Geral.DigitsPrecoVenda, true, out vlrSolic);
                                    if (dResult == DialogResult.OK) {
                                        prodTemp.VlrVenda = Draberix.Class.ConvertValue.ToDecimal(vlrSolic, Draberix.Class.enmCalcType.Truncate, Global.dB.par.Geral.DigitsPrecoVenda);
                                        if (prodTemp.Qtde > 1 && prodTemp.Flags.SeparaUnidades && !prodTemp.Flags.Pesavel)
                                            ExplodirItensVenda(prodTemp);//Inserir Item de forma avulsa, com quantidade explodida.
                                        else
                                            VenderItem(prodTemp, false);  //Inserir Item de uma vez, com a quantidade multiplicada na hora de enviar para o produção.
                                    }
                                    else
                                        return;

                                }
                                else {
                                    if (prodTemp.Qtde > 1 && prodTemp.Flags.SeparaUnidades && !prodTemp.Flags.Pesavel)
                                        ExplodirItensVenda(prodTemp);//Inserir Item de forma avulsa, com quantidade explodida.
                                    else
                                        VenderItem(prodTemp, false);  //Inserir Item de uma vez, com a quantidade multiplicada na hora de enviar para o produção.
                                }
                            }
                            else
                                MensagemItemInvalido(f.GetMsgError());
                        }
                    }
                    else {
                        MensagemItemInvalido("Embalagem não possui itens!");
                        return;
                    }
                }
                else {
                    // In montage mode each piece after the first lowers ii here. The quantity was
                    // already computed from the old ii by the two-argument overload.
                    if (montando) {
                        ii--;
                    }
                    P.Qtde = qtde;
                    // Quantities above 1 for products flagged to separate units, and not
                    // weighable, become one row per unit plus a fractional remainder.
                    if (P.Qtde > 1 && P.Flags.SeparaUnidades && !P.Flags.Pesavel)
                        ExplodirItensVenda(P);//Inserir Item de forma avulsa, com quantidade explodida.
                    else
                        VenderItem(P, permiteMontar);  //Inserir Item de uma vez, com a quantidade multiplicada na hora de enviar para o produção.
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("AdicionaPedItem", e);
            }
        }
        
        /// <summary>
        /// Shows the message and keeps montage bookkeeping consistent: in a montage the piece is
        /// counted back into ii; otherwise the controls are unlocked.
        /// </summary>
        private void MensagemItemInvalido(string mensagem) {
            FNC.ExibeNotificacao(this.Owner, mensagem);
            if (montando)
                ii++;
            else
                BloqueiaComponentes(false);
        }
    
        /// <summary>
        /// Turns a product into an order row. The seat comes from btnLugar, and the current label
        /// text is stored as fracaoMont, which ApagaUltimo reads later. The row is appended to all
        /// three parallel lists in the same order.
        /// </summary>
        private void VenderItem(Prod P, bool permiteMontar) {

            Pedido objPedido = new Pedido();
            objPedido.Qtde = P.Qtde;
            objPedido.codBarra = P.CodBarra;
            objPedido.descricao = P.Descricao;
            objPedido.Lugar = Draberix.Class.ConvertValue.ToInt(btnLugar.Text);
            objPedido.fracaoMont = lblQtdeAdd.Text;
            objPedido.Obs = "";

            // Only fraction labels with montage allowed tag the row with the current montage
            // number and start montando; barcode and package paths pass false.
            if (EstaMontandoItem() && permiteMontar) {
                objPedido.idxMontagem = idxMont;
                montando = true;
            }
            else {
                objPedido.idxMontagem = 0;
                // Outside a montage the quantity goes back to "1", so a typed quantity applies to
                // a single sale.
                lblQtdeAdd.Text = "1";
            }

            AdicionaProdutosVenda(P.CodBarra, P.VlrVenda, objPedido.idxMontagem);
            ped.Add(objPedido);
            ItemAddListProdutos(objPedido);
        }

        /// <summary>
        /// Records the barcode, the price in force and the montage number. FecharPedido later uses
        /// this record's price for the saved row and for montage min and max prices.
        /// </summary>
        private void AdicionaProdutosVenda(string aCodBarra, decimal aVlrProduto, int aIdxMontagem) {
            clsProd = new ComandaProdutos();
            clsProd.codbarra = aCodBarra;
            clsProd.vlrvenda = aVlrProduto;
            clsProd.idxmontagem = aIdxMontagem;
            lstProdutosVenda.Add(clsProd);
        }

        /// <summary>
        /// Uses the pending label quantity converted by qtdeDecimal, with ii deciding the rounding
        /// of thirds and sixths.
        /// </summary>
        private void AdicionaPedItem(Prod P, bool permiteMontar) {
            this.AdicionaPedItem(P, qtdeDecimal(lblQtdeAdd.Text, ii), permiteMontar);
        }

        
        /// <summary>
        /// Checks whether the comanda's saved total plus this order's items would exceed its limit.
        /// When a limit exists, the item's value is added to totalDestePedido before comparing,
        /// even if the result is false.
        /// </summary>
        private bool ultrapassouValorLimite(decimal quantidade, Prod produto)
        {
            try {
                DataSet q = Global.dB.Dados.AsDataset("SELECT VLRLIMITE, ISNULL(IDEVENTO,-1) AS IDEVENTO, ISNULL(IDCATEGORIA,-1) AS IDCATEGORIA " +
                                                "FROM CMTCOMANDAS WHERE CODCOMANDA=" + Global.dB.dbU.QuotedStr(CodComanda.ToString()));
                decimal limiteComanda = Draberix.Class.ConvertValue.ToDecimal("VLRLIMITE", q);
                decimal limiteCategoria = Draberix.Class.ConvertValue.ToDecimal("VLRLIMITE", q);
                int idEvento = Draberix.Class.ConvertValue.ToInt("IDEVENTO", q);
                int idCategoria = Draberix.Class.ConvertValue.ToInt("IDCATEGORIA", q);
                // ISNULL maps a missing event or category to -1, so both must be set before the
                // category limit is read and the larger of the two limits is used; for example 50
                // and 80 give 80.
                if (idEvento >= 0 && idCategoria >= 0) {//é comanda de evento e está vinculada a uma categoria.
                    q = Global.bsComanda.getDadosByCodComanda(CodComanda);
                    limiteCategoria = Draberix.Class.ConvertValue.ToDecimal("VLRLIMITE", q);
                    limiteComanda = (limiteComanda >= limiteCategoria ? limiteComanda : limiteCategoria);
                }
                if (limiteComanda > 0) {//Se existe um limite
                    totalDestePedido += quantidade * produto.VlrVenda;
                    // Sums VLRTOTAL of the comanda's rows with status 1; the char '1' concatenates
                    // as the text 1. Example: limit 100, saved 70, earlier items 20, new item 2 x
                    // 8 = 16 gives 106, which is over.
                    decimal totalItensComandados = Global.dB.Dados.SQL(" SELECT SUM(VLRTOTAL) "
                                                                             + " FROM CMTCOMANDAVDA "
                                                                             + " WHERE CODCOMANDA = " + Global.dB.dbU.QuotedStr(CodComanda.ToString()) + " "
                                                                             + " AND STATUS = '" + '1' + "' ").ToDecimal();

                    decimal totalbyValorLimite = totalItensComandados + totalDestePedido;
                    return (totalbyValorLimite > limiteComanda);
                }
                else
                    return false;
            }
            catch (Exception e) {
                Global.logEvt.Save("ultrapassouValorLimite", e);
                return false;
            }

        }
        
        /// <summary>
        /// Turns the quantity text into a number. Halves, quarters and eighths are exact, thirds
        /// and sixths round to three decimals, and idx 2 or more picks the upper value (0.334,
        /// 0.167). Any other text is converted as a plain decimal.
        /// </summary>
        private decimal qtdeDecimal(string qtde, int idx) {
            try {
                switch (qtde) {
                    case "1/6": { if (idx >= 2) return 0.167m; else return 0.166m; }
                    case "1/3": { if (idx >= 2) return 0.334m; else return 0.333m; }
                    case "1/2": return 0.5m;
                    case "1/4": return 0.25m;
                    case "1/8": return 0.125m;
                    default: return Draberix.Class.ConvertValue.ToDecimal(qtde);
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("QtdeDecimal", e);
                return 0;
            }
        }

        /// <summary>
        /// Returns the Portuguese name of the current weekday; the timer and the Load handler show
        /// it next to the time.
        /// </summary>
        private string diasDaSemana() {
            string sRetorno = "";
            try {
                if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                    sRetorno = "Domingo";
                else if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
                    sRetorno = "Segunda-Feira";
                else if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday)
                    sRetorno = "Terça-Feira";
                else if (DateTime.Now.DayOfWeek == DayOfWeek.Wednesday)
                    sRetorno = "Quarta-Feira";
                else if (DateTime.Now.DayOfWeek == DayOfWeek.Thursday)
                    sRetorno = "Quinta-Feira";
                else if (DateTime.Now.DayOfWeek == DayOfWeek.Friday)
                    sRetorno = "Sexta-Feira";
                else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
                    sRetorno = "Sábado";
            }
            catch (Exception e) {
                Global.logEvt.Save("DiasDaSemana", e);
            }
            return sRetorno;
        }

        /// <summary>
        /// Saves and prints the current order. An empty order returns true with nothing saved. A
        /// true result lets FinalizarPedido reset the screen; false keeps the order so it can be
        /// sent again.
        /// </summary>
        private bool FecharPedido() {
            try {
                List<string> ids = new List<string>();
                
                if (ListaPedido.Items.Count > 0) {
                    comanda.Tab.CODCOMANDA = 0;
                    comanda.Tab.CODMESA = 0;
                    // The text shown in lblMesa is split at the dot: "12.5" gives comanda 12 and
                    // table 5, and "12" leaves the table at 0.
                    string[] barras = lblMesa.Text.Split('.');
                    for (int i = 0; i < barras.Length; i++) {
                        if (i == 0)
                            comanda.Tab.CODCOMANDA = Draberix.Class.ConvertValue.ToInt(barras[0]);
                        else if (i > 0) {
                            comanda.Tab.CODMESA = Draberix.Class.ConvertValue.ToInt(barras[i]);
                            break;
                        }
                    }
                    var Cab = new Draberix.Srv.Imp.PctImpressao();
                    Cab.Titulo = Global.tituloMesaComanda + " ";
                    Cab.Comanda = comanda.Tab.CODCOMANDA;

                    comanda.Tab.CODVENDEDOR = Draberix.Class.ConvertValue.ToInt(lblGarcom.Text);
                    Cab.CodVendedor = comanda.Tab.CODVENDEDOR;
                    Cab.NomeVendedor = nomeVendedor;

                    Draberix.Srv.Imp.PctOrigem objPctOrigem = new Draberix.Srv.Imp.PctOrigem();
                    objPctOrigem.Codigo = comanda.Tab.CODCOMANDA;
                    objPctOrigem.Descricao = Global.dB.par.Identificacao.descrModulo;
                    objPctOrigem.IdCdOrigem = Global.dB.par.Identificacao.idOrigem;
                    objPctOrigem.IdentificadorPV = Global.dB.par.Identificacao.identificadorPV;
                    objPctOrigem.PontoVenda = string.IsNullOrEmpty(Global.dB.par.Identificacao.pontovenda) ? "Touch" : Global.dB.par.Identificacao.pontovenda;

                    // With a table number, the print header and origin use the table, title it
                    // "Mesa", and put the comanda number in the observation.
                    if (comanda.Tab.CODMESA > 0) {
                        Cab.Comanda = comanda.Tab.CODMESA;
                        objPctOrigem.Codigo = comanda.Tab.CODMESA;
                        Cab.Observacao = "Comanda : " + comanda.Tab.CODCOMANDA;
                        Cab.Titulo = "Mesa";
                    }

                    Cab.Origem = objPctOrigem;
                    DateTime datatemp = Global.dB.Dados.DateTimeServer();
                    DateTime dtMovimento;
                    // The movement date is derived from the server time; the same server time is
                    // stored as DATA and HORA on each row.
                    dtMovimento = FNC.verificaDataMovimento(datatemp);
                    Cab.dtMovto = dtMovimento;
                    comanda.Tab.DATA = datatemp;

                    //Verificar se tem montagem, para pegar a maior ou a menor de cada montagem para calcular o preço de venda
                    var montagem = Generic.Distinct(ped.FindAll(i => i.idxMontagem > 0), (x, y) => x.idxMontagem == y.idxMontagem);
                    foreach (var mont in montagem) {
                        List<ComandaProdutos> listaComanda = lstProdutosVenda.FindAll(i => i.idxmontagem == mont.idxMontagem);
                        Montagem objMontagem = new Montagem();
                        objMontagem.idxMontagem = mont.idxMontagem;
                        objMontagem.maiorPreco = listaComanda.Max(i => i.vlrvenda);
                        objMontagem.menorPreco = listaComanda.Min(i => i.vlrvenda);
                        lstMontagens.Add(objMontagem);
                    }

                    List<Prod> produtos = new List<Prod>();

                    // Looks every row's product up by its barcode, column 1, to read its flags;
                    // rows whose lookup fails are left out of this list.
                    for (int i = 0; i < ListaPedido.Items.Count; i++) {
                        Prod prod = new Prod();
                        FindProd f = new FindProd(Global.dB.Dados, Global.dB.dbU, Global.dB.par.Identificacao.idOrigem, Global.dB.par.Geral.TipoImpRemota);
                        if (f.BuscaProduto(ref prod, ListaPedido.Items[i].SubItems[1].Text)) {
                            produtos.Add(prod);
                        }
                    }

                    bool temProdAuxiliar = produtos.FindIndex(p => p.Flags.ProdAuxiliar) != -1;
                    bool temProdGeraAux = produtos.FindIndex(p => p.Flags.ProdGeraAuxiliar) != -1;

                    // An auxiliary product needs a product that generates auxiliaries, either in
                    // this order or already saved with status 1 on the comanda; otherwise nothing
                    // is saved.
                    if (temProdAuxiliar && !temProdGeraAux) {
                        if (!Global.dB.Dados.SQL("SELECT P.PRODGERAAUX FROM CDPRODUTOS P INNER JOIN CMTCOMANDAVDA C" +
                                        " ON P.CODBARRA = C.CODBARRA WHERE C.CODCOMANDA = '" + comanda.Tab.CODCOMANDA + "'" +
                                        " AND P.PRODGERAAUX = 'S' AND C.STATUS = '1'").ToBool()) {
                            FNC.ExibeNotificacao(this, "Necessário produto gerador de auxiliar!");
                            return false;
                        }
                    }


                    // Saves one record per order row, pairing ListaPedido.Items[i] with ped[i] and
                    // lstProdutosVenda[i].
                    for (int i = 0; i < ListaPedido.Items.Count; i++) {
                        Prod prod = new Prod();
                        int prodidx = produtos.FindIndex(p => p.CodBarra == ListaPedido.Items[i].SubItems[1].Text);
                        if (prodidx != -1) {
                            prod.Assign(produtos[prodidx]);
                        }
                        else {
                            FindProd f = new FindProd(Global.dB.Dados, Global.dB.dbU, Global.dB.par.Identificacao.idOrigem, Global.dB.par.Geral.TipoImpRemota);
                            f.BuscaProduto(ref prod, ListaPedido.Items[i].SubItems[1].Text);
                        }
                        // The price recorded at sale time is used, including a price typed by
                        // hand, rather than a fresh lookup.
                        prod.VlrVenda = lstProdutosVenda[i].vlrvenda;

                        //Atribuição de dados da pesquisa produto
                        comanda.Tab.CODBARRA = prod.CodBarra;
                        comanda.Tab.STATUS = 1;
                        comanda.Tab.QTDE = ped[i].Qtde;
                        comanda.Tab.LUGARMESA = ped[i].Lugar;
                        comanda.Tab.DTMOVTO = dtMovimento;
                        comanda.Tab.NUMPESSOAS = numPessoas;

                        //Se estiver sendo cadastrado uma montagem, alterar o preço para
                        //o original, o maior ou o menor
                        if (ped[i].idxMontagem > 0 && comanda.Tab.QTDE < 1) {
                            comanda.Tab.PRECOVENDA = getPrecoVendaItemMontagem(ped[i].idxMontagem, i, prod.VlrVenda);
                        }
                        else {
                            comanda.Tab.PRECOVENDA = prod.VlrVenda;
                        }

                        // The total is truncated to two decimals: price 35.90 x 0.334 = 11.9906
                        // becomes 11.99.
                        if (Global.dB.par.Vendas.Truncar_Vlr_Prod)
                            comanda.Tab.VLRTOTAL = Draberix.Class.ConvertValue.ToDecimal((comanda.Tab.PRECOVENDA * comanda.Tab.QTDE), Draberix.Class.enmCalcType.Truncate, 2);
                        else
                            comanda.Tab.VLRTOTAL = Draberix.Class.ConvertValue.ToDecimal((comanda.Tab.PRECOVENDA * comanda.Tab.QTDE), Draberix.Class.enmCalcType.Truncate, 2);
                        // Auxiliary products are written to the separate AUX table; all other rows
                        // are inserted through the shared comanda object.
                        if (!prod.Flags.ProdAuxiliar) {
                            comanda.Tab.HORA = datatemp;
                            comanda.Save(Draberix.Sql_Assistant.enmCrud.Insert); //Grava na "Tabela Mestre"
                        }
                        else {
                            //Insere o registro da comanda, porém em outra TABELA, pois o CODBARRA é pendente das CONFIGTOUCH do produto aux.
                            var comandaAux = new bsCMTCOMANDAVDAAUX(Global.dB.Dados, Global.dB.SqlAss);
                            comandaAux.Tab.CODCOMANDA = comanda.Tab.CODCOMANDA;
                            comandaAux.Tab.CODBARRA = comanda.Tab.CODBARRA;
                            comandaAux.Tab.DATA = comanda.Tab.DATA;
                            comandaAux.Tab.HORA = datatemp;
                            comandaAux.Tab.STATUS = 1;
                            comandaAux.Tab.QTDE = comanda.Tab.QTDE;
                            comandaAux.Tab.PRECOVENDA = comanda.Tab.PRECOVENDA;
                            comandaAux.Tab.VLRTOTAL = comanda.Tab.VLRTOTAL;
                            comandaAux.Tab.CODVENDEDOR = comanda.Tab.CODVENDEDOR;
                            comandaAux.Save(Draberix.Sql_Assistant.enmCrud.Insert); //Grava na tabela vinculada da configtouch
                        }

                        string codBarraAuxiliar = comanda.Tab.CODBARRA;
                        prod.Flags.Montado = comanda.Tab.QTDE < 1 && ped[i].idxMontagem > 0;
                        // The quantity sent to print is reparsed from the row's quantity text. The
                        // remaining-rows count passed as idx only matters when that text is "1/3"
                        // or "1/6".
                        prod.Qtde = qtdeDecimal(ListaPedido.Items[i].SubItems[0].Text, (ListaPedido.Items.Count - i));
                        prod.Obs = ListaPedido.Items[i].SubItems[4].Text;
                        prod.Descricao = ListaPedido.Items[i].SubItems[2].Text;
                        prod.DtHrAtual = Draberix.Class.ConvertValue.ToDateTime(datatemp.Hour);
                        prod.LugarNaMesa = comanda.Tab.LUGARMESA;
                        // The ID read after Save becomes the print item's reference and tag, and
                        // is collected so the rows can be deleted if printing fails.
                        prod.idRef = comanda.Tab.ID;
                        prod.TAG = comanda.Tab.ID;//tag unico do item do pedido

                        Cab.Items.Add(prod);
                        ids.Add(comanda.Tab.ID.ToString());
                    }
                    Impressao imp = new Impressao();
                    // When remote printing is configured and fails, the rows just saved are
                    // deleted by ID and false is returned, so the order stays on screen for
                    // another try.
                    if (Global.dB.par.Geral.TipoImpRemota != Draberix.Solus.Param.enmTipoImpRemota.NENHUMA) {
                        if (Cab.Items.Count > 0) {
                            if (!imp.imprimeRemota(Cab)) {
                                if (ids.Count > 0)
                                    comanda.Delete(ids);
                                FNC.ExibeNotificacao(this, "Não foi possível enviar o pedido! \nTente novamente.");
                                return false;
                            }
                        }
                    }
                    else { //Local
                        // The local print result is not checked, so this path always goes on to
                        // return true.
                        imp.imprimeLocal(Cab);
                    }
                }

                return true;
            }
            catch (Exception e) {
                FNC.ExibeNotificacao(this, "Erro ao enviar o pedido!");
                Global.logEvt.Save("FecharPedido", e);
                return false;
            }
        }

        /// <summary>
        /// Adds products by typed barcode. The keypad repeats until an active, sellable product is
        /// found or the code is left empty. Quantity comes from a quantity typed on the keypad,
        /// from the scale, or from the defaults. In fast keypad mode the search starts again after
        /// each OK.
        /// </summary>
        private void BuscaProdutoCodBarra() {
            try {
                bool repetirPesquisa = false;
                do {
                    frmPerguntaTeclado frmCodBar = null;
                    Draberix.Solus.Prod produtoPesquisa = null;
                    bool existe = false;
                    DialogResult okPress = System.Windows.Forms.DialogResult.Cancel;


                    do {
                        produtoPesquisa = new Draberix.Solus.Prod();
                        frmCodBar = new frmPerguntaTeclado(false, true);
                        existe = false;
                        frmCodBar.lblPergunta.Text = "Código de Barras :";
                        frmCodBar.HabilitaBotaoDecimal = true;
                        frmCodBar.HabilitaBotaoVezes = true;
                        frmCodBar.TopMost = Global.TopMostForm;
                        okPress = frmCodBar.ShowDialog(this);
                        string CodigoPrd = "";
                        FindProd f = new FindProd(Global.dB.Dados, Global.dB.dbU);
                        if (frmCodBar.Codigo != "") {
                            f.BuscaProduto(ref produtoPesquisa, frmCodBar.Codigo);
                            CodigoPrd = produtoPesquisa.CodBarra;

                            // A product counts as found only if the lookup filled its barcode and
                            // it is active; the PermiteVender flag is checked separately to give
                            // its own message.
                            if ((string.IsNullOrEmpty(CodigoPrd) != true) && (frmCodBar.Codigo != "") && (produtoPesquisa.Ativo))
                                existe = true;

                            if (!existe)
                                FNC.ExibeNotificacao(this, "Produto inexistente");
                            else if (existe && !produtoPesquisa.Flags.PermiteVender)
                                FNC.ExibeNotificacao(this, "Produto não permite vender");
                        }
                        else
                            break;
                    } while (!existe || !produtoPesquisa.Flags.PermiteVender);

                    if (existe && produtoPesquisa.Flags.PermiteVender) {
                        // A quantity typed on the keypad takes precedence; zero or less is
                        // rejected.
                        if (frmCodBar.InformadaQtde) {
                            if (frmCodBar.Qtde > 0) {
                                // When the quantity's text form contains a comma, it is truncated
                                // to the configured quantity digits first.
                                string[] verifica = frmCodBar.Qtde.ToString().Split(',');
                                if (verifica.Length > 1) {
                                    decimal qtde = Draberix.Class.ConvertValue.ToDecimal(frmCodBar.Qtde, Draberix.Class.enmCalcType.Truncate, Global.dB.par.Geral.DigitsQtde);
                                    AdicionaPedItem(produtoPesquisa, qtde, false);
                                }
                                else {
                                    AdicionaPedItem(produtoPesquisa, frmCodBar.Qtde, false);
                                }
                            }
                            else
                                FNC.ExibeNotificacao(this, "Produto com quantidade inválida!");
                        }
                        else {
                            decimal peso;
                            peso = 0;

                            //Solicitar Valor do produto pesável que será pesado ou digitado.
                            bool estaPegandoPeso = true;
                            if (Global.dB.par.Touch.BalancaInstalada && produtoPesquisa.Flags.PegarPeso)
                                estaPegandoPeso = FluxoPegarPeso(produtoPesquisa, out peso);

                            if (estaPegandoPeso) {
                                // Priority: captured weight, then a non-zero quantity filled in by
                                // the product lookup, then the pending label quantity.
                                decimal qtdeDec = (peso > 0) ? peso : (produtoPesquisa.Qtde != 0) ? produtoPesquisa.Qtde : qtdeDecimal(lblQtdeAdd.Text, ii);
                                AdicionaPedItem(produtoPesquisa, qtdeDec, false);
                            }
                        }

                    }
                    // Only an OK on the keypad repeats the search in fast mode; an empty code or a
                    // cancel ends it.
                    repetirPesquisa = Global.TecladoCodBarraModoRapido && okPress == System.Windows.Forms.DialogResult.OK;
                } while (repetirPesquisa);
            }
            catch (Exception ex) {
                Global.logEvt.Save("BuscaProdutoCodBarra", ex);
            }
        }

        /// <summary>
        /// Validates a comanda or table number and, when allowed, opens it by setting status 1 and
        /// HABILITADO 'S'. Every refusal shows a message, sets mesaExiste false and blanks the
        /// keypad code so AbreMesa asks again.
        /// </summary>
        private void VerificarSolicitacaoStatusMesa(ref frmPerguntaTeclado tecladoMesa, ref bool mesaExiste, int codMesa, ref bool abriuMesa, bool verificaVinculoMesaComanda) {
            try {
                // Only the comanda check passes true here: a number that has comandas linked to it
                // as a table is refused.
                if (verificaVinculoMesaComanda && Global.bsComanda.MesaComComandasVinculadas(codMesa)) {
                    FNC.ExibeNotificacao(this, "Mesa com comandas vinculadas.");
                    mesaExiste = false;
                    tecladoMesa.Codigo = "";
                    tecladoMesa._lblTeclado.Text = "";
                }
                else {

                    abriuMesa = false;
                    if (!comandaExiste(codMesa)) {
                        FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " inexistente!");
                        mesaExiste = false;
                        tecladoMesa.Codigo = "";
                        tecladoMesa._lblTeclado.Text = "";
                    }
                    else {
                        //Fazer verificação se a mesa pode ser usada
                        if (comandaBloqueada(codMesa)) {
                            FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " Bloqueada!");
                            mesaExiste = false;
                            tecladoMesa.Codigo = "";
                            tecladoMesa._lblTeclado.Text = "";
                        }
                        else {

                            // Each status is tested with its own query; only the one matching row
                            // decides the outcome below.
                            DataSet liberada = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE STATUS IS NULL AND CODCOMANDA = " + codMesa.ToString());
                            DataSet baixada = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE STATUS = 2 AND CODCOMANDA = " + codMesa.ToString());
                            DataSet bloqueada = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE STATUS = 1 AND CODCOMANDA = " + codMesa.ToString());
                            DataSet cobranca = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE STATUS = 3 AND CODCOMANDA = " + codMesa.ToString());
                            DataSet aberta = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE STATUS = 0 AND CODCOMANDA = " + codMesa.ToString());
                            DataSet pedeNumPessoasAbrirFechar = Global.dB.Dados.AsDataset("SELECT CMD_PEDE_NUM_PESSOAS_GERAR_FECHAR FROM param_pdv_geral");

                            // A status 3 row is refused with the "em Cobrança" message.
                            if (cobranca.Tables[0].Rows.Count == 1) {
                                FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " em Cobrança");
                                mesaExiste = false;
                                tecladoMesa.Codigo = "";
                                tecladoMesa._lblTeclado.Text = "";
                            }
                            else {
                                // Status NULL, 0 or 2 is switched to 1 and enabled. abriuMesa then
                                // follows the parameter that asks for the people count.
                                if ((baixada.Tables[0].Rows.Count == 1 || liberada.Tables[0].Rows.Count == 1) || aberta.Tables[0].Rows.Count == 1) {
                                    bsCMTCOMANDAS CMD = new bsCMTCOMANDAS(Global.dB.Dados, Global.dB.SqlAss);
                                    CMD.Tab.CODCOMANDA = codMesa;
                                    CMD.Tab.STATUS = 1;
                                    CMD.Tab.HABILITADO = "S";
                                    CMD.Save(Draberix.Sql_Assistant.enmCrud.Update);
                                    mesaExiste = true;
                                    abriuMesa = (pedeNumPessoasAbrirFechar.Tables[0].Rows[0][0].ToString() == "S");
                                }
                                else if (bloqueada.Tables[0].Rows.Count == 1) {
                                    mesaExiste = true;
                                }
                                else {
                                    mesaExiste = false;
                                    FNC.ExibeNotificacao(this, Global.tituloMesaComanda + " inexistente");
                                    tecladoMesa.Codigo = "";
                                    tecladoMesa._lblTeclado.Text = "";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                Global.logEvt.Save(ex);
            }
        }

        /// <summary>
        /// Shows the keypad, with dot input enabled, for "comanda" or "comanda.table", and checks
        /// both parts. The dialog result is returned so AbreMesa can stop on cancel; an empty code
        /// with OK only shows a reminder.
        /// </summary>
        private DialogResult SolicitarMesa(ref frmPerguntaTeclado tecladoMesa, out bool mesaExiste) {
            mesaExiste = false;
            DialogResult resultado = DialogResult.OK;
            try {
                // A new keypad replaces the old one but keeps its lock setting, so each retry
                // starts with a fresh dialog.
                tecladoMesa = new frmPerguntaTeclado(tecladoMesa.bloquear);
                tecladoMesa.lblPergunta.Text = "Número da " + Global.tituloMesaComanda;
                tecladoMesa.HabilitaBotaoDecimal = false;
                tecladoMesa.HabilitaBotaoVezes = false;
                tecladoMesa.HabilitaBotaoPonto = true;
                tecladoMesa.TopMost = Global.TopMostForm;
                resultado = tecladoMesa.ShowDialog(this);
                if (tecladoMesa.Codigo != "") {
                    string[] barras = tecladoMesa.Codigo.Split('.');
                    int codComanda = 0;
                    int codMesa = 0;
                    for (int i = 0; i < barras.Length; i++) {
                        if (i == 0)
                            codComanda = Draberix.Class.ConvertValue.ToInt(barras[0]);
                        else if (i > 0) {
                            codMesa = Draberix.Class.ConvertValue.ToInt(barras[i]);
                            break;
                        }
                    }
                    //Verifica número de comanda
                    VerificarSolicitacaoStatusMesa(ref tecladoMesa, ref mesaExiste, codComanda, ref pedeNumPessoas, true);
                    // The table part is checked only after the comanda passed. The call overwrites
                    // pedeNumPessoas, so the table's result decides whether the count is asked.
                    if (mesaExiste && codMesa > 0) //Se estiver com o número da mesa, verificar se a mesma existe
                    {
                        VerificarSolicitacaoStatusMesa(ref tecladoMesa, ref mesaExiste, codMesa, ref pedeNumPessoas, false);
                    }
                }
                else {
                    if (resultado == DialogResult.OK)
                        FNC.ExibeNotificacao(this, "Informe o Número da " + Global.tituloMesaComanda);
                }
            }
            catch (Exception e) {
                Global.logEvt.Save(e);
            }
            return resultado;
        }

        /// <summary>
        /// Starts a session: an authenticated waiter, then a valid comanda, asking again until one
        /// is accepted or the keypad is cancelled. On failure the form closes and false is
        /// returned.
        /// </summary>
        private bool AbreMesa() {
            CDVENDEDORES garcom = FNC.SolicitarGarconInfo(this);
            if (garcom.CODVENDEDOR >= 0 && garcom.AUTENTICADO) {
                frmPerguntaTeclado tecladoMesa = new frmPerguntaTeclado(Global.BloqueiaTecladoComanda);
                bool mesaExiste = false;
                DialogResult okPress = DialogResult.None;

                do {
                    okPress = SolicitarMesa(ref tecladoMesa, out mesaExiste);
                } while (!mesaExiste && okPress == DialogResult.OK);

                if (mesaExiste) {
                    // Keeps only the text before the dot: "12.5" gives CodComanda 12.
                    CodComanda = Draberix.Class.ConvertValue.ToInt((tecladoMesa.Codigo.Contains('.') ? tecladoMesa.Codigo.Substring(0, tecladoMesa.Codigo.IndexOf('.')) : tecladoMesa.Codigo));
                    if (pedeNumPessoas)
                        SolicitarNumPessoas();
                    else
                        CarregaNumPessoas(CodComanda);
                    lblGarcom.Text = garcom.CODVENDEDOR.ToString();
                    // lblMesa is written last because its TextChanged handler reads CodComanda to
                    // load the customer, so CodComanda must already hold the new number.
                    lblMesa.Text = tecladoMesa.Codigo;

                    return true;
                }
                else
                    this.Close();
            }
            else
                this.Close();

            return false;
        }
        
        /// <summary>
        /// Asks until the number typed is at least 1, so an empty or zero answer repeats the
        /// prompt.
        /// </summary>
        private void SolicitarNumPessoas() {
            try {
                frmPerguntaTeclado frmNumPes;
                do {
                    frmNumPes = new frmPerguntaTeclado();
                    frmNumPes.HabilitaBotaoDecimal = false;
                    frmNumPes.HabilitaBotaoVezes = false;
                    frmNumPes.lblPergunta.Text = "Número de Pessoas";
                    frmNumPes.TopMost = Global.TopMostForm;
                    frmNumPes.ShowDialog(this);
                    numPessoas = Draberix.Class.ConvertValue.ToInt(frmNumPes.Codigo);
                } while (Draberix.Class.ConvertValue.ToInt(frmNumPes.Codigo) < 1);
            }
            catch (Exception e) {
                Global.logEvt.Save(e);
            }
        }

        /// <summary>
        /// A comanda is blocked when its HABILITADO value does not read as true.
        /// </summary>
        public bool comandaBloqueada(int codComanda) {
            return !Global.dB.Dados.SQL(" SELECT HABILITADO FROM CMTCOMANDAS "
                                        + " WHERE CODCOMANDA = '" + codComanda.ToString() + "'").ToBool();
        }

        /// <summary>
        /// True when at least one CMTCOMANDAS row has this code.
        /// </summary>
        public bool comandaExiste(int codComanda) {
            return Global.dB.Dados.SQL(" SELECT COUNT(*) FROM CMTCOMANDAS "
                                        + " WHERE CODCOMANDA = '" + codComanda.ToString() + "'").ToInt() > 0;
        }

        /// <summary>
        /// Reads the waiter code from lblGarcom, so it must run after AbreMesa has set it.
        /// </summary>
        private void CarregaNomeGarcom() {
            try {
                DataSet ds = Global.dB.Dados.AsDataset("SELECT NOME FROM CDCOLABORADORES C INNER JOIN CDVENDEDORES V " +
                                                       " ON (C.IDCDCOLABORADORES = V.IDCDCOLABORADORES) WHERE CODVENDEDOR = " + Draberix.Class.ConvertValue.ToInt(this.lblGarcom.Text));
                nomeVendedor = Draberix.Class.ConvertValue.ToString("NOME", ds);
                lblNomeGarcom.Text = nomeVendedor;
            }
            catch (Exception e) {
                Global.logEvt.Save("comandaBloqueada", e);
            }
        }

        /// <summary>
        /// Uses the highest people count among the comanda's status 1 rows, or 1 when there are
        /// none.
        /// </summary>
        private void CarregaNumPessoas(int codComanda) {
            try {
                DataSet ds = Global.dB.Dados.AsDataset("SELECT ISNULL(MAX(NRPESSOAS),1) as NRPESSOAS " +
                                                       "FROM CMTCOMANDAVDA   WHERE STATUS  = 1 " +
                                                       "AND CODCOMANDA = " + codComanda);
                if (ds.Tables[0].Rows[0]["NRPESSOAS"].ToString() != "") {
                    numPessoas = Draberix.Class.ConvertValue.ToInt("NRPESSOAS", ds);
                }
            }
            catch (Exception ex) {
                Global.logEvt.Save("Erro ao consultar NRPESSOAS",ex);
            }
        }

        /// <summary>
        /// Price for a montage piece according to the sales parameter: its own price, the montage's
        /// highest, or its lowest, each truncated to two decimals. Halves at 40 and 50 under Maior
        /// save two rows at 50 x 0.5 = 25. An unknown montage returns the price unchanged.
        /// </summary>
        private decimal getPrecoVendaItemMontagem(int idxMontagem, int idped, decimal precoVda) {
            int idx = lstMontagens.FindIndex(m => m.idxMontagem == idxMontagem);
            if (idx != -1) {
                switch (Global.dB.par.Vendas.PedidoTipoMontagemItem) {
                    case Draberix.Solus.Param.enmTipoMontagem.Correto:
                        return Draberix.Class.ConvertValue.Trunc(precoVda, 2);
                    case Draberix.Solus.Param.enmTipoMontagem.Maior:
                        return Draberix.Class.ConvertValue.Trunc(lstMontagens[idx].maiorPreco, 2);
                    case Draberix.Solus.Param.enmTipoMontagem.Menor:
                        return Draberix.Class.ConvertValue.Trunc(lstMontagens[idx].menorPreco, 2);
                    default:
                        return 0;
                }
            }
            return precoVda;
        }
        
        /// <summary>
        /// Lists a group's products whose unit allows fractions, for montage picking. There is no
        /// exibeProduto filter here, so rows keep their index i.
        /// </summary>
        private void PreencheProdutoFracionado(int codgenero, int codgrupo) {
            try {
                listPesquisaProd.Clear();
                produtosEmMemoria.Clear();
                DataSet produtos = Global.dB.Dados.AsDataset(
                                    "SELECT CODBARRA, P.DESCRICAO AS EXIB"
                                    + " FROM CDPRODUTOS P "
                                    + " INNER JOIN CDUNIDADES U ON (P.UNIDADE = U.UNIDADE) " +
                                      " INNER JOIN CDTIPOPRODUTO TP ON (P.CODTIPOPRODUTO = TP.CODTIPOPRODUTO)" +
                                    " WHERE U.PERMFRACIONAR = 'S' AND CODGENERO LIKE " + Global.dB.dbU.QuotedStr(codgenero.ToString()) +
                                    " AND CODGRUPO LIKE " + Global.dB.dbU.QuotedStr(codgrupo.ToString()) +
                                        " AND TP.VENDE = 'S'");

                for (int i = 0; i < produtos.Tables[0].Rows.Count; i++) {
                    produtosEmMemoria.Add(new Produto());
                    produtosEmMemoria[i].codBarra = Draberix.Class.ConvertValue.ToString("CODBARRA", i, produtos);
                    produtosEmMemoria[i].descricao = Draberix.Class.ConvertValue.ToString("EXIB", i, produtos);
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("Função : PreencheProdutoFracionado", e);
            }

        }
        
        /// <summary>
        /// Same as the group version, narrowed to one subgroup.
        /// </summary>
        private void PreencheProdutoFracionado(int codgenero, int codgrupo, int codsubgrupo) {
            try {
                listPesquisaProd.Clear();
                produtosEmMemoria.Clear();
                DataSet produtos = Global.dB.Dados.AsDataset("SELECT CODBARRA, P.DESCRICAO AS EXIB" +
                                                             " FROM CDPRODUTOS P " +
                                                             " INNER JOIN CDUNIDADES U ON (P.UNIDADE = U.UNIDADE)" +
                                                             " INNER JOIN CDTIPOPRODUTO TP ON (P.CODTIPOPRODUTO = TP.CODTIPOPRODUTO) " +
                                                             " WHERE U.PERMFRACIONAR = 'S' AND CODGENERO LIKE " + Global.dB.dbU.QuotedStr(codgenero.ToString()) +
                                                             " AND CODGRUPO LIKE " + Global.dB.dbU.QuotedStr(codgrupo.ToString()) +
                                                             " AND CODSUBGRUPO LIKE " + Global.dB.dbU.QuotedStr(codsubgrupo.ToString()) +
                                                             " AND TP.VENDE = 'S'");

                for (int i = 0; i < produtos.Tables[0].Rows.Count; i++) {
                    produtosEmMemoria.Add(new Produto());
                    produtosEmMemoria[i].codBarra = Draberix.Class.ConvertValue.ToString("CODBARRA", i, produtos);
                    produtosEmMemoria[i].descricao = Draberix.Class.ConvertValue.ToString("EXIB", i, produtos);
                }
            }
            catch (Exception e) {
                Global.logEvt.Save("Função : PreencheProdutoFracionado", e);
            }
        }
        
        /// <summary>
        /// Resizes every control, including those inside panel1, only when the form is larger than
        /// the 800x600 design size.
        /// </summary>
        private void RedimensionarLayout() {
            if (Size.Width > 800 && Size.Height > 600) {
                Draberix.Functions.Redimenciona redim = new Draberix.Functions.Redimenciona(this);

                foreach (Control c in Controls) {
                    redim.Controle(c);
                }

                foreach (Control c in panel1.Controls) {
                    redim.Controle(c);
                }

            }
        }

        /// <summary>
        /// Clears the rows and lstProdutosVenda; callers clear ped themselves when needed.
        /// </summary>
        private void LimparItensPedido() {
            ListaPedido.Items.Clear();
            lstProdutosVenda.Clear();
        }

        /// <summary>
        /// Sizes the product tiles for the longest description; callers reach this only with a
        /// non-empty list, since Max throws on an empty one.
        /// </summary>
        private void redimensionaTileListPesquisaProd() {
            string maiorDescricao = produtosEmMemoria.FirstOrDefault(p => p.descricao.Length == produtosEmMemoria.Max(f => f.descricao.Length)).descricao;
            redimensionarTile(maiorDescricao, listPesquisaProd);
        }

        /// <summary>
        /// Picks the longest description of the current level. At any other level maiorDescricao
        /// stays null and the tiles get the default width.
        /// </summary>
        private void redimensionaTileListPesquisaGen() {
            string maiorDescricao = null;
            switch (StatusPesquisa) {
                case enmStatusPesquisa.GENERO:
                    maiorDescricao = generosEmMemoria.FirstOrDefault(p => p.descricao.Length == generosEmMemoria.Max(f => f.descricao.Length)).descricao;
                    break;
                case enmStatusPesquisa.GRUPO:
                    maiorDescricao = gruposEmMemoria.FirstOrDefault(p => p.descricao.Length == gruposEmMemoria.Max(f => f.descricao.Length)).descricao;
                    break;
                case enmStatusPesquisa.SUBGRUPO:
                    maiorDescricao = subGruposEmMemoria.FirstOrDefault(p => p.descricao.Length == subGruposEmMemoria.Max(f => f.descricao.Length)).descricao;
                    break;
            }
            redimensionarTile(maiorDescricao, listPesquisaGen);
        }

        /// <summary>
        /// Sets the tile width from the longest description, or 250 when there is none; the tile
        /// height is kept.
        /// </summary>
        private void redimensionarTile(string maiorDescricao, Draberix.Controls.talsatorListview list) {
            if (!string.IsNullOrEmpty(maiorDescricao)) {
                Font mudard_fonte = new Font(list.Font.FontFamily, list.Font.Size);
                Graphics g = Graphics.FromHwnd(IntPtr.Zero);
                // Width is half the measured text plus 50 plus the image width: text measuring 180
                // px gives 90 + 50 + image width.
                int width = Convert.ToInt32(g.MeasureString(maiorDescricao, mudard_fonte).Width / 2f) + 50 + imageList2.ImageSize.Width; //divide retornando a metade, soma 2 espaços e soma com o tamanho da imagem.
                list.TileSize = new Size(width, list.TileSize.Height);
            }
            else
                list.TileSize = new Size(250, list.TileSize.Height);
        }

        /// <summary>
        /// Moves the focus up in whichever of the three lists has focus. Tiles jump a full page
        /// when possible and otherwise one row; the order list moves its selection up one row. If
        /// none of the lists has focus, the fresh empty ListView makes the index access throw into
        /// the catch.
        /// </summary>
        private void moveUp() {
            try {
                ListView lstView = new ListView();
                if (listPesquisaGen.Focused) lstView = listPesquisaGen;
                if (listPesquisaProd.Focused) lstView = listPesquisaProd;
                if (ListaPedido.Focused) lstView = ListaPedido;

                int idx = (lstView.FocusedItem != null) ? lstView.FocusedItem.Index : 0;
                int tInd = idx;

                if (idx >= 0) {
                    int x = 1;
                    int y = 1;
                    if (lstView.View == View.Tile) {
                        // x is the number of tiles per row and y the number of visible rows: 418 /
                        // 100 gives 4 and 405 / 50 gives 8, so a page is 32 tiles.
                        x = (lstView.TileSize.Width > 0 ? lstView.Width / lstView.TileSize.Width : 1);
                        y = (lstView.TileSize.Height > 0 ? lstView.Height / lstView.TileSize.Height : 1);
                        // From index 40 the focus jumps a page to 8; from 10 it moves one row to
                        // 6; from 2 the target is negative and the focus stays at 2.
                        tInd = ((idx >= x * y) ? idx - x * y : idx - x);
                        lstView.Items[tInd >= 0 ? tInd : idx].Focused = true;
                        lstView.EnsureVisible(tInd >= 0 ? tInd : idx);
                    }
                    else {
                        // In detail view the selection, not just the focus, moves, stopping at the
                        // first row.
                        idx = (lstView.SelectedItems.Count > 0 ? lstView.SelectedItems[0].Index : idx);
                        tInd = idx - 1;
                        lstView.SelectedItems.Clear();
                        lstView.Items[tInd >= 0 ? tInd : idx].Selected = true;
                        lstView.EnsureVisible(tInd >= 0 ? tInd : idx);
                    }
                }
            }
            catch (Exception ex) {
                Global.logEvt.Save("Exceção ao navegar para cima no List ", ex);
            }
        }


        /// <summary>
        /// Mirror of moveUp: tiles in the first page jump a full page forward, later tiles move one
        /// row, and targets near the end snap to the last tile. The order list moves its selection
        /// down one row.
        /// </summary>
        private void moveDown() {
            try {
                ListView lstView = new ListView();
                if (listPesquisaGen.Focused) lstView = listPesquisaGen;
                if (listPesquisaProd.Focused) lstView = listPesquisaProd;
                if (ListaPedido.Focused) lstView = ListaPedido;

                int idx = (lstView.FocusedItem != null) ? lstView.FocusedItem.Index : 0;
                int tInd = idx;

                if (idx >= 0) {
                    int x = 1;
                    int y = 1;
                    if (lstView.View == View.Tile) {
                        x = (lstView.TileSize.Width > 0 ? lstView.Width / lstView.TileSize.Width : 1);
                        y = (lstView.TileSize.Height > 0 ? lstView.Height / lstView.TileSize.Height : 1);
                        // With a page of 32 and 50 items: index 5 goes to 37, then 41, 45, 49; 49
                        // already lies in the last row, so the focus then stays there.
                        tInd = ((idx < (x * y)) ? idx + (x * y) : idx + x);
                        // A target inside the last x positions snaps to the last tile; a target
                        // past the end leaves the focus where it was.
                        if (tInd >= (lstView.Items.Count - x) && tInd <= (lstView.Items.Count - 1))
                            tInd = (lstView.Items.Count - 1);
                        lstView.EnsureVisible(tInd <= lstView.Items.Count ? tInd : idx);
                        lstView.Items[tInd < lstView.Items.Count ? tInd : idx].Focused = true;
                    }
                    else {
                        idx = (lstView.SelectedItems.Count > 0 ? lstView.SelectedItems[0].Index : idx);
                        tInd = idx + 1;
                        lstView.SelectedItems.Clear();
                        lstView.Items[(tInd >= 0 && tInd < lstView.Items.Count ? tInd : idx)].Selected = true;
                        lstView.EnsureVisible(tInd >= 0 ? tInd : idx);
                    }
                }
            }
            catch (Exception ex) {
                Global.logEvt.Save("Exceção ao navegar para baixo no List ", ex);
            }
        }

        /// <summary>
        /// Builds the photo path in the configured folder as CODCLI(code).jpg, adding a trailing
        /// backslash if the folder lacks one. An empty folder setting throws on the index and gives
        /// "".
        /// </summary>
        private string PathImgCliente(int codCli) {

            try {
                string diretorio = Global.dB.par.Geral.PastaImagensClientes;

                if (diretorio[diretorio.Length - 1] != '\\') {
                    diretorio += '\\';
                }

                diretorio += "CODCLI(" + codCli.ToString() + ").jpg";

                return diretorio;
            }
            catch (Exception ex) {
                Global.logEvt.Save("Exceção ao carregar a foto do cliente " + codCli.ToString() + ". Message = " + ex.Message, ex);
                return "";
            }
        }

        /// <summary>
        /// Disposes the shown image and puts the default logo back; with no image, nothing changes.
        /// </summary>
        private void LimparImagemCliente() {

            if (picFotoCliente.Image != null) {
                picFotoCliente.Image.Dispose();
                picFotoCliente.Image = Touch.Properties.Resources.logo_DRABERIX_color_vertical;
            }
        }

        /// <summary>
        /// Shows the customer photo when a positive code has an existing file; any load failure
        /// falls back to the logo. Code 0 or less clears it.
        /// </summary>
        private void CarregarImagemCliente(int codcli) {

            if (codcli > 0) {

                string path = PathImgCliente(codcli);

                if (!string.IsNullOrEmpty(path) && File.Exists(path)) {
                    try {
                        LimparImagemCliente();

                        // The image is cloned and the original disposed, because Image.FromFile
                        // keeps the file locked until disposal.
                        var img = Image.FromFile(path);
                        picFotoCliente.Image = (Bitmap)img.Clone();
                        img.Dispose();
                    }
                    catch (Exception ex) {
                        LimparImagemCliente();
                        Global.logEvt.Save("Erro ao carregar a foto do cliente " + path, ex);
                    }
                }
            }
            else
                LimparImagemCliente();
        }

        /// <summary>
        /// Solicita a quantidade dos próximos itens adicionados
        /// </summary>
        private void SolicitarQtdeAdicionar() {

            decimal vlrSolic;
            vlrSolic = 0;
            DialogResult dResult;
            dResult = FNC.SolicitarValor(this, "Quantidade :", Global.dB.par.Geral.DigitsQtde, true, out vlrSolic);
            if (dResult == DialogResult.OK) {
                // The typed value is truncated to the quantity digits and the montage state reset,
                // so a typed quantity always replaces a fraction.
                vlrSolic = Draberix.Class.ConvertValue.ToDecimal(vlrSolic, Draberix.Class.enmCalcType.Truncate, Global.dB.par.Geral.DigitsQtde);
                ResetaMontagem();
                decimal valor = Math.Floor(vlrSolic);
                // A decimal part is shown with three decimals, for example 2.5 as "2.500";
                // VerificaStatus then treats it as fractional.
                decimal subtracao = valor - vlrSolic;
                if (subtracao != 0)
                    lblQtdeAdd.Text = vlrSolic.ToString("#,###0.000");
                else
                    lblQtdeAdd.Text = vlrSolic.ToString();
            }
        }
        #endregion

        /// <summary>
        /// Adjusts the labels when photos are off, resizes the layout, then builds the order
        /// columns; RedimensionarLayout must come first so the column widths use the resized list.
        /// </summary>
        private void frmPesquisaItem_Load(object sender, EventArgs e) {
            try {
                if (!Global.FotoCliente) {
                    // With photos disabled, these labels are widened: lblGarcom and lblMesa from
                    // 75 to 217 pixels, and lblNomeGarcom from 200 to 301.
                    lblGarcom.Size = new Size(217, lblGarcom.Size.Height);
                    lblNomeGarcom.Size = new Size(301, lblNomeGarcom.Size.Height);
                    lblMesa.Size = new Size(217, lblMesa.Size.Height);
                }
                LimparImagemCliente();
                RedimensionarLayout();
                MontarGridItensPedido();
                LimparItensPedido();

                lblHorario.Text = Draberix.Class.ConvertValue.ToString(DateTime.Now);
                lblDiaSemana.Text = diasDaSemana();
                lblIdent.Text = "Touch: " + Global.identificadorPV;

                label2.Text = Global.tituloMesaComanda;
            }
            catch (Exception ex) {
                Global.logEvt.Save("frmPesquisaItem_Load", ex);
            }
        }

        private void frmPesquisaItem_Shown(object sender, EventArgs e) {
            AbreMesa();
        }

        /// <summary>
        /// Runs every second, from the designer interval, to refresh the time and weekday labels.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            this.lblHorario.Text = Draberix.Class.ConvertValue.ToString(DateTime.Now);
            this.lblDiaSemana.Text = diasDaSemana();
        }

        /// <summary>
        /// After a product tap the newly added row is selected, so delete and observation act on
        /// it.
        /// </summary>
        private void listPesquisaProd_Click(object sender, EventArgs e) {
            try {
                if (listPesquisaProd.SelectedItems.Count >= 1) {
                    IncluirListaPedido();
                    ListaPedido.Focus();
                    ListaPedido.SelectedIndices.Clear();
                    ListaPedido.SelectedIndices.Add(ListaPedido.Items.Count - 1);
                }
            }
            catch (Exception ex) {
                Global.logEvt.Save("listPesquisaProd_MouseUp", ex);
            }
        }

        /// <summary>
        /// This is the Shown handler wired in the designer. The genre tiles load only after a
        /// comanda has been opened; otherwise AbreMesa has already closed the form.
        /// </summary>
        private void frmPesquisaItem_Shown_1(object sender, EventArgs e) {
            if (AbreMesa()) {
                CarregaNomeGarcom();
                PreencherListasDeGenGrpSubGrpEmMemoria(-1);
                PreencherGridDeListaDeGenGrpSubGrEmMemoria();
            }
        }

        private void listPesquisaGen_MouseUp(object sender, MouseEventArgs e) {
            RefazPesquisa();
        }

        /// <summary>
        /// Clears the pending total and closes whichever form is active.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e) {
            totalDestePedido = 0;
            Form.ActiveForm.Close();
        }

        private void btnGeneros_Click(object sender, EventArgs e) {
            PesquisaGeneros();
        }

        private void btnMontagem_MouseUp(object sender, MouseEventArgs e) {
            SolicitarQtdeAdicionar();
        }

        /// <summary>
        /// A pending fraction is reset and the barcode keypad refused, because barcode entry cannot
        /// build a montage.
        /// </summary>
        private void btnPesquisaCodBarras_MouseUp(object sender, MouseEventArgs e) {
            string finalMsg = "";
            bool executou = true;
            //Se fizeram montagem e não finalizaram, limpar antes de utilizar qualquer outra função.

            if (EstaMontandoItem()) {
                finalMsg = "Não é possível inserir montagem usando o teclado de cód. de barra!";
                ResetaMontagem();
                executou = false;
                FNC.ExibeNotificacao(this, finalMsg);
            }

            if (executou)
                BuscaProdutoCodBarra();
        }

        private void btnFecharPedido_Click(object sender, EventArgs e) {
            FinalizarPedido();
        }

        private void btnApagaUltimo_Click(object sender, EventArgs e) {
            ApagaUltimo();
        }

        /// <summary>
        /// Opens the observation editor for the selected row; with no selection, the index access
        /// throws into the catch. An empty result leaves the row unchanged.
        /// </summary>
        private void btnObservacao_MouseUp(object sender, MouseEventArgs e) {
            if (this.ListaPedido.Items.Count != 0) {
                try {
                    int idx = this.ListaPedido.SelectedIndices[0];
                    int index = ListaPedido.SelectedItems[0].Index;
                    frmObservacao frmObs = new frmObservacao(ped[idx]);
                    frmObs.TopMost = Global.TopMostForm;
                    frmObs.ShowDialog();
                    string obsRetorno = frmObs.RetornaObsCompleta;
                    if (obsRetorno != null && obsRetorno != "") {
                        ped[idx].Obs = obsRetorno;
                        ped[idx].lstObs = new List<mdObs>();
                        if (frmObs.lstObs != null) {
                            foreach (mdObs obs in frmObs.lstObs) {
                                ped[idx].lstObs.Add(new mdObs(obs.idx, obs.obs));
                            }
                        }
                        // The observation goes into the row's last subitem, which is the
                        // observation column, and into ped, which FecharPedido does not read for
                        // the saved row.
                        ListaPedido.Items[idx].SubItems[ListaPedido.Items[idx].SubItems.Count - 1].Text = obsRetorno;
                    }
                }
                catch (Exception ex) {
                    Global.logEvt.Save("btnObservacao_MouseUp", ex);
                }
            }
        }

        /// <summary>
        /// Tapping the seat button puts the seat back to 1.
        /// </summary>
        private void btnLugar_MouseUp(object sender, MouseEventArgs e) {
            btnLugar.Text = Draberix.Class.ConvertValue.ToString(1);
        }

        /// <summary>
        /// The seat number never goes below 1. The plus button has no upper bound.
        /// </summary>
        private void btnLugarMenos_MouseUp(object sender, MouseEventArgs e) {
            if (Draberix.Class.ConvertValue.ToInt(btnLugar.Text) > 1) {
                int numlugar = Draberix.Class.ConvertValue.ToInt(btnLugar.Text);
                numlugar--;
                btnLugar.Text = numlugar.ToString();
            }
        }

        private void btnLugarMais_MouseUp(object sender, MouseEventArgs e) {
            int numlugar = Draberix.Class.ConvertValue.ToInt(btnLugar.Text);
            numlugar++;
            btnLugar.Text = numlugar.ToString();
        }

        private void btnMontagemMenos_MouseUp(object sender, MouseEventArgs e) {
            SubtraiQtdeItem();
        }

        private void btnMontagemMais_MouseUp(object sender, MouseEventArgs e) {
            AdicionaQtdeItem();
        }

        /// <summary>
        /// Each arrow button focuses its list first, because moveUp and moveDown act on whichever
        /// list has focus.
        /// </summary>
        private void btnUpProduto_MouseUp(object sender, MouseEventArgs e) {
            listPesquisaProd.Focus();
            moveUp();
        }

        private void btnDownProduto_MouseUp(object sender, MouseEventArgs e) {
            listPesquisaProd.Focus();
            moveDown();
        }

        private void btnUpGenero_MouseUp(object sender, MouseEventArgs e) {
            listPesquisaGen.Focus();
            moveUp();
        }

        private void btnDownGenero_MouseUp(object sender, MouseEventArgs e) {
            listPesquisaGen.Focus();
            moveDown();
        }

        private void btnUpPedido_MouseUp(object sender, MouseEventArgs e) {
            ListaPedido.Focus();
            moveUp();
        }

        private void btnDownPedido_MouseUp(object sender, MouseEventArgs e) {
            ListaPedido.Focus();
            moveDown();
        }

        /// <summary>
        /// Updates the customer name and photo for the comanda when photos are enabled, and clears
        /// them otherwise. It depends on CodComanda already being set when the text changes.
        /// </summary>
        private void lblMesa_TextChanged(object sender, EventArgs e) {
            if (Global.FotoCliente) {
                if (!String.IsNullOrEmpty(lblMesa.Text)) {
                    MdCliente cli = FNC.GetCliente(CodComanda);
                    CarregarImagemCliente(cli.codCliente);
                    lblNomeCliente.Text = cli.nomeCliente;
                }
                else {
                    LimparImagemCliente();
                    lblNomeCliente.Text = "";
                }
            }
            else {
                LimparImagemCliente();
                lblNomeCliente.Text = "";
            }

            // The caption reads "Comanda.Mesa" when the number includes a table part, and the
            // configured title otherwise.
            label2.Text = lblMesa.Text.Contains('.') ? "Comanda.Mesa" : Global.tituloMesaComanda;
        }

        private void lblQtdeAdd_MouseUp(object sender, MouseEventArgs e) {
            SolicitarQtdeAdicionar();
        }

        /// <summary>
        /// Opens the summary form for the current comanda number as a modal dialog.
        /// </summary>
        private void btnConsulta_Click(object sender, EventArgs e) {
            frmResumoMesa consulta = new frmResumoMesa();
            consulta.lblNumMesa.Text = CodComanda.ToString();
            consulta.TopMost = Global.TopMostForm;
            consulta.ShowDialog(this);
        }

    }

}
