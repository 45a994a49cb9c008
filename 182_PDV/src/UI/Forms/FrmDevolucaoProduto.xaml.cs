/*
 * A product-return window builds a list of returned items from scanned or typed codes, shows it in
 * a grid with a running total, and writes it back to the current sale's return record when it
 * closes. Keys come from a WinForms barcode box: KeyDown saves the key in teclaPress, and KeyPress
 * turns it into a WPF KeyEventArgs stored in keyEventArgs. ExibirDigito then updates the display
 * and ComandosTela acts on that same stored key. Enter sends the display text through EnterBarra
 * and bsBusca, and accepted items go into ItensDevolvidos. AtualizaListComanda rebuilds the grid
 * and total from that list after every change.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Serialization;
using PDV.BL;
using PDV.BL.Classes;
using PDV.UI.Forms.ModeloVisual;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using WinFormsKey = Draberix.Framework.Windows.Enumerates.WinFormsKey;

namespace PDV.UI.Forms
{
    public partial class FrmDevolucaoProduto : Window
    {
        /// <summary>
        /// Working list of returned items. It is the only source for the grid and the total, it is
        /// filled from the sale's stored return items on Loaded, and it is copied back to that
        /// record on Closing.
        /// </summary>
        private List<DadosItemDevolucao> ItensDevolvidos { get; set; }

        /// <summary>
        /// Holds the screen that was GBL.TelaOwner before this window loaded, so GBL.ClosingTela
        /// can hand focus back to it.
        /// </summary>
        public Window TelaOwnerFocus;
        /// <summary>
        /// Last WinForms KeyDown that was not swallowed by PermiteComandoTecla. AdicionarKey reads
        /// it in the KeyPress that follows.
        /// </summary>
        System.Windows.Forms.KeyEventArgs teclaPress;
        /// <summary>
        /// Last WPF key event seen by txtDisplayInput_KeyDown. ComandosTela and ExibirDigito read
        /// this field instead of taking the key as a parameter, so it must be set before they run.
        /// </summary>
        KeyEventArgs keyEventArgs;
        /// <summary>
        /// Set by the observation key. While it or EmProcessoCancelamento is true, the grid keeps
        /// its selection and Enter in the grid acts on the selected row.
        /// </summary>
        private bool EmProcessoObs = false;
        private bool EmProcessoCancelamento = false;
        /// <summary>
        /// Becomes true only at the end of Loaded, after stored items are loaded. Until then
        /// CodBarraLeitor only fills the display.
        /// </summary>
        private bool inicializou = false;
        private DateTime lastUserInput = DateTime.MinValue;

        /// <summary>
        /// One search object is shared by every lookup. Its properties (quantity, scale digits,
        /// inactive flag, last message) are reset before each TentaBuscar, because values from the
        /// previous search would otherwise carry over.
        /// </summary>
        Draberix.Solus.GB.BsBuscaProd bsBusca = new Draberix.Solus.GB.BsBuscaProd(PDV.BL.bsPdv.dbLocal);

        /// <summary>
        /// Sum of the rounded line totals. AtualizaListComanda recomputes it from zero on every
        /// call.
        /// </summary>
        private decimal ValorTotalDevolucao = 0;


        /// <summary>
        /// Registers this instance in GBL, empties the grid and hooks the WinForms barcode box's
        /// own KeyDown and KeyPress events. Input is limited to 20 characters.
        /// </summary>
        public FrmDevolucaoProduto()
        {
            GBL.FrmDevolucaoProdutoREF = this;
            InitializeComponent();
            lstVenda.ItemsSource = null;
            lstVenda.Items.Clear();
            
            // seta o input display do operador para codigo de barra
            ucDisplayOperador.DInputMode = Helpers.Enumerates.DisplayInputMode.CodBarra;
            // trata as teclas diretamente no textbox da barra (winforms),
            // necessário para o comportamento das teclas do teclado reduzido
            ucDisplayOperador.txtDisplayInputBarra.KeyDown += new System.Windows.Forms.KeyEventHandler(txtDisplayInputBarra_KeyDown);
            ucDisplayOperador.txtDisplayInputBarra.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtDisplayInputBarra_KeyPress);
            ucDisplayOperador.MaxLength = 20;
            ItensDevolvidos = new List<DadosItemDevolucao>();
        }

        /// <summary>
        /// Current text of the operator display's input box.
        /// </summary>
        public string Valor
        {
            get
            {
                return ucDisplayOperador.txtDisplayInput.Text;
            }
        }


        /// <summary>
        /// Maps a Windows virtual-key code to the name of the WPF Key value, for example 0x41 gives
        /// "A" and 0x71 gives "F2".
        /// </summary>
        public string ConverteTeclas(int Tecla)
        {
            return KeyInterop.KeyFromVirtualKey(Tecla).ToString();
        }

        /// <summary>
        /// Parses the entered code, looks the product up and adds it to the return list. It returns
        /// true only when the search succeeds and VendeItemListaComanda accepts the item. An empty
        /// code returns false at once without refreshing the grid. Every other path refreshes the
        /// grid, with false passed for vendeItem on failure.
        /// </summary>
        public bool EnterBarra(string aCodBarra, decimal aQtde, decimal aVlrProduto, bool ProdMontado, int IdMontagem, bool auxiliar, bool embInterna)
        {
            if (!(aCodBarra == ""))
            {
                string aMultiObs = "";
                string qtde = "";
                string r_valor_total = "";

                // Everything up to and including the first ':' is dropped, so "X:3*789" continues
                // as "3*789".
                if (!(aCodBarra.IndexOf(":") == -1))
                {
                    aCodBarra = aCodBarra.Substring(aCodBarra.IndexOf(":") + 1, aCodBarra.Length - aCodBarra.IndexOf(":") - 1);
                }
                // Text before '*' is the quantity and the rest is the code plus any observation
                // codes, so "3*789,12,15" gives qtde "3" and aMultiObs "789,12,15".
                if (!(aCodBarra.IndexOf("*") == -1))
                {
                    qtde = aCodBarra.Substring(0, aCodBarra.IndexOf("*"));
                    aMultiObs = aCodBarra.Substring(aCodBarra.IndexOf("*") + 1, aCodBarra.Length - aCodBarra.IndexOf("*") - 1);
                }
                else
                {
                    aMultiObs = aCodBarra;
                }
                // After the first comma come observation codes: "789,12,15" leaves aMultiObs "789"
                // and r_valor_total "12,15".
                if (!(aMultiObs.IndexOf(",") == -1))
                {

                    r_valor_total = aMultiObs.Substring(aMultiObs.IndexOf(",") + 1, aMultiObs.Length - aMultiObs.IndexOf(",") - 1);
                    aMultiObs = aMultiObs.Substring(0, aMultiObs.IndexOf(","));
                }

                string xMultiObs = "";
                // Each comma-terminated code is taken off the front. "12,15" looks up 12 and
                // leaves "15" for the block below. A found description is appended with a leading
                // '/', and a non-numeric or unknown code is skipped without a message.
                while (!(r_valor_total.IndexOf(",") == -1))
                {
                    string xObs = r_valor_total.Substring(0, r_valor_total.IndexOf(","));
                    r_valor_total = r_valor_total.Substring(r_valor_total.IndexOf(",") + 1, r_valor_total.Length - r_valor_total.IndexOf(",") - 1);

                    long codObs;
                    if (long.TryParse(xObs, out codObs))
                    {
                        DataSet rs = bsPdv.dbLegacy.GetDataSet(" SELECT DESCRICAO " +
                                                                     " FROM CDOBSERVACAOPROD " +
                                                                     " WHERE CODOBSPROD = " + codObs.ToString());

                        if (rs.Tables[0].Rows.Count > 0)
                            xMultiObs = (xMultiObs + "/" + rs.GetCell<string>(0));
                    }

                }

                // The last observation code has no trailing comma, so it is looked up here. With
                // "12,15", xMultiObs becomes "/desc12/desc15" when both exist.
                if (r_valor_total.Trim() != "")
                {
                    long codObs;
                    if (long.TryParse(r_valor_total, out codObs))
                    {
                        DataSet rs = bsPdv.dbLegacy.GetDataSet(" SELECT DESCRICAO " +
                                                                    " FROM CDOBSERVACAOPROD " +
                                                                    " WHERE CODOBSPROD = " + codObs.ToString());
                        if (rs.Tables[0].Rows.Count > 0)
                            xMultiObs = (xMultiObs + "/" + rs.GetCell<string>(0));
                    }

                }

                PDV.BL.Produto prod = new BL.Produto();


                try
                {
                    // An explicit aQtde wins and overwrites the text quantity. Otherwise the '*'
                    // quantity is used, and a quantity that converts to zero falls back to 1 for
                    // the search.
                    if (aQtde != 0)
                    {
                        bsBusca.QtdeVendaBusca = aQtde;
                        qtde = aQtde.AsString();
                    }
                    else
                    {
                        bsBusca.QtdeVendaBusca = (qtde.ToDecimal() == 0 ? 1 : qtde.ToDecimal());
                    }
                }
                catch (Exception e1)
                {
                    bsBusca.QtdeVendaBusca = 0;
                }
                // The product's QtdeVenda takes the text quantity, which can still be zero here.
                // VendeItemListaComanda later turns a zero into 1 or into the typed quantity.
                prod.produto.QtdeVenda = qtde.ToDecimal();
                // ajusta propriedades da busca para online
                bsBusca.PdvOnline = false;
                bsBusca.QtdeDigitoBalanca = bsPdv.Parametros.NumDigitoBalanca;
                bsBusca.PermiteInativo = false;
                bsBusca.UltimaMensagem = "";
                if (bsBusca.TentaBuscar(aMultiObs, ref prod.produto, false))
                {
                    if (VendeItemListaComanda(ref prod, aMultiObs, aVlrProduto, xMultiObs, qtde))
                    {
                        AtualizaListComanda(true);
                        return true;
                    }
                }
                else
                {
                    // On a failed search with the reduced keyboard, TECBLO.IniciarVenda is called
                    // for this PDV before the message showing the searched code and the search's
                    // last message.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                    bsPdv.ExibirTelaMsg(new List<string> { (aMultiObs == null ? "null" : aMultiObs), bsBusca.UltimaMensagem });
                }

                AtualizaListComanda(false);
            }
            else
            {
                return false;
            }

            return false;
        }

        /*  MÉTODOS REUTILIZÁVEIS DE OUTRAS TELAS*/
        /// <summary>
        /// Método que efetivamente vende um item de produto, quanto busca com chamada no BL retorna true no status
        /// refatorado de FrmComanda Solus 8.44.*
        /// </summary>
        /// <param name="prod">A busca propriamente dita é retornada nesta variável</param>
        /// <param name="aCodBarra">Informação que será buscada e pode conter informações adicionais separadas por * com seus respectivos comandos nos teclados é: (vezes),(virgula)</param>
        /// <param name="aVlrProduto">informação manual ou calculada de um valor unitario que quer aproveitar uma busca já realizada</param>
        /// <param name="xMultiObs">Observação de item, informação adicional que vem prefixada ao valor de busca separada por *, exemplo código de barra de busca com alimentação de observação de item no codigo de barra</param>
        /// <param name="qtde">Múltiplo de item para venda quantidade</param>
        /// <returns>true se conseguiu colocar o item na ListView </returns>
        private bool VendeItemListaComanda(ref PDV.BL.Produto prod, string aCodBarra, decimal aVlrProduto, string xMultiObs, string qtde)
        {

            // quando não preenchido um _qtde com vezes (*), menor que 0, então vamos passar permitir qtde, e igualar aos decimais de qtde.
            // como o tec leitor está desabilitado, não há riscos de intencionalidade de uso de quantidade decimal, no caso de teclado PC
            bool _permitirQtde = (qtde.ToDecimal() > 0);
            // ############### analise produto
            //caso esteja inativo ou descontinuado. retorna false
            bool r = PDV.BL.FNC.AnalisaProduto(ref prod.produto, aCodBarra, aVlrProduto, false, _permitirQtde, false, true);

            if (r != false)
            {

                // caso não tenha especificado nenhum _qtde em GDE
                if (qtde.ToInt32() == 0)
                {
                    if (prod.produto.QtdeVenda == 0)
                    {
                        prod.produto.QtdeVenda = 1;
                    }
                }
                else
                {
                    // alimenta a quantidade com GDE
                    if (prod.produto.QtdeVenda == 0)
                    {
                        prod.produto.QtdeVenda = qtde.ToDecimal();
                    }
                }

                prod.ObsItemVenda = xMultiObs;
                // loga item
                DadosItemDevolucao item = new DadosItemDevolucao();
                item.CodBarra = prod.produto.CodBarra;
                item.Qtde = prod.produto.QtdeVenda;
                item.VlrTotal = prod.produto.VlrBruto;
                item.VlrVenda = prod.produto.VlrPrecoVenda;
                item.Observacao = prod.ObsItemVenda;
                item.BuscaProd = prod.produto;
                item.Descricao = prod.produto.Descricao;
                item.Unidade = prod.produto.UndVenda;

                // apenas uma lista local dos itens devolvidos
                ItensDevolvidos.Add(item);

                return true;
            }
            else
                return false;
        }

        #region Métodos
        /// <summary>
        /// Opens the product search dialog modally. The current display text is put in front of the
        /// chosen barcode, so a quantity typed first still applies: display "2*" plus code "789" is
        /// processed as "2*789". The display is cleared afterwards.
        /// </summary>
        private void AdicionarItem()
        {
            FrmPesquisaProduto frm = new FrmPesquisaProduto(2);
            Window owner = GBL.GetOwnerWindow();
            if (owner != null)
                frm.Owner = owner;
            if (frm.ShowDialog() == true)
            {
                CadProdutoPesquisa pr = frm.ProdutoPesquisa;
                EnterBarra(ucDisplayOperador.DisplayInput + pr.CodBarra, 0, 0, false, 0, false, false);
                ucDisplayOperador.DisplayInput = "";
            }
        }

        /// <summary>
        /// Removes by zero-based list position. A position outside 0..Count-1, including -1 when
        /// nothing is selected, makes List.RemoveAt throw ArgumentOutOfRangeException. The grid is
        /// refreshed by the caller, not here.
        /// </summary>
        private bool CancelaItemComanda(int idProd, string mensagem, bool permissaoOk)
        {
            ItensDevolvidos.RemoveAt(idProd);
            return true;
        }

        /// <summary>
        /// index is zero-based, but the formatter gets index + 1 to match the grid's Indice column.
        /// The dialog opens with the current observation selected, so typing replaces it. Only a
        /// confirmed dialog changes the item, and that is the result returned.
        /// </summary>
        private bool PedeObsItemComanda2(int index)
        {
            string mensgProd = null;
            bsPdv.VendaPdv.FormataObsProdutoPedeString(ref mensgProd, ItensDevolvidos[index].BuscaProd, index + 1, true);
            FrmObservacaoItem frm_obs = new FrmObservacaoItem(mensgProd, ItensDevolvidos[index].BuscaProd.IdGrupo, ItensDevolvidos[index].BuscaProd.IdGenero);
            frm_obs.txtObservacaoItem.Text = ItensDevolvidos[index].Observacao;
            frm_obs.txtObservacaoItem.SelectAll();
            frm_obs.txtObsItem.Text = "Observação do item";
            Window owner = GBL.GetOwnerWindow();
            if (owner != null)
                frm_obs.Owner = owner;
            if (frm_obs.ShowDialog() == true)
            {
                ItensDevolvidos[index].Observacao = frm_obs.ObservacaoItem;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true on the first call and records that moment. Later calls return true when at
        /// least 100 ms have passed since that recorded time, which is not updated again here.
        /// </summary>
        private bool PermiteExibirMenu()
        {
            DateTime agora = DateTime.Now;
            bool permite;
            if (lastUserInput == DateTime.MinValue)
            {
                lastUserInput = agora;
                permite = true;
            }
            else
            {
                permite = agora.Subtract(lastUserInput).TotalMilliseconds >= 100;
            }
            return permite;
        }

        /// <summary>
        /// Completes whichever mode is active and then clears it. With doEnter it acts on the
        /// grid's selected row. Without it, GBL.PedeValor asks for an item number and runs the
        /// function built by GBL.CriaFuncaoNumItemObs or GBL.CriaFuncaoNumItem with the typed text.
        /// The grid is refreshed only when a mode was active.
        /// </summary>
        private void ExibirFuncao(bool doEnter)
        {
            bool atualizar = false;
            if (EmProcessoObs)
            {
                if (doEnter)
                {
                    int index = lstVenda.SelectedIndex;
                    PedeObsItemComanda2(index);
                }
                else
                {
                    Func<string, bool> pedeObs = (numItem) => PedeObsItemComanda2(numItem.ToInt32());
                    Func<string, bool> funcao = GBL.CriaFuncaoNumItemObs(pedeObs, true);
                    ParamPedeValor param = new ParamPedeValor();
                    param.titulo = "Observação no Item";
                    param.valor = -5;
                    param.qtdCasaDecimal = 0;
                    param.nType = default(NumberType);
                    param.rule = default(RoundingRule);
                    param.textoSolicitacao = "N° do Item";
                    param.funcao = funcao;
                    GBL.PedeValor(param, "NR DO ITEM:", 0);
                    lstVenda.SelectedIndex = -1;
                    ucDisplayOperador.Focus();
                }
                atualizar = true;
                EmProcessoObs = false;
            }
            else if (EmProcessoCancelamento)
            {
                if (doEnter)
                {
                    int index = lstVenda.SelectedIndex;
                    CancelaItemComanda(index, "", false);
                }
                else
                {
                    Func<string, string, bool> cancela = (numItem, mensagem) => CancelaItemComanda(numItem.ToInt32(), mensagem, false);
                    Func<string, bool> funcao = GBL.CriaFuncaoNumItem(cancela, true);
                    ParamPedeValor param = new ParamPedeValor();
                    param.titulo = "Cancelamento do Item";
                    param.valor = -5;
                    param.qtdCasaDecimal = 0;
                    param.nType = default(NumberType);
                    param.rule = default(RoundingRule);
                    param.textoSolicitacao = "N° do Item";
                    param.funcao = funcao;
                    GBL.PedeValor(param, "NR DO ITEM:", 0);
                    ucDisplayOperador.Focus();
                }
                atualizar = true;
                EmProcessoCancelamento = false;
            }
            if (atualizar)
            {
                AtualizaListComanda(false);
            }
        }

        /// <summary>
        /// Shows the given value, converted to string, on the display's top line.
        /// AtualizaListComanda uses it to echo the last item.
        /// </summary>
        public void SetaDisplayTL_UI(object texto)
        {
            ucDisplayOperador.txtDisplayTop.Text = texto.ConvertTo<string>();
        }
        #endregion //Métodos

        /// <summary>
        /// First deletes any selected text, so a typed key replaces the selection. Arrow keys and
        /// Delete are swallowed, so the caret cannot leave the end of the text. Other keys are
        /// stored in teclaPress for the KeyPress handler. The caret is always moved to the end.
        /// </summary>
        private void PermiteComandoTecla(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            System.Windows.Forms.TextBox txtInput = sender as System.Windows.Forms.TextBox;
            if (txtInput.SelectionLength > 0)
                txtInput.Text = txtInput.Text.Remove(txtInput.SelectionStart, txtInput.SelectionLength);
            System.Windows.Forms.Keys key = e.KeyCode;
            switch (key)
            {
                case System.Windows.Forms.Keys.Right:
                    e.Handled = true;
                    break;

                case System.Windows.Forms.Keys.Left:
                    e.Handled = true; ;
                    break;

                case System.Windows.Forms.Keys.Up:
                    e.Handled = true;
                    break;

                case System.Windows.Forms.Keys.Down:
                    e.Handled = true;
                    break;

                case System.Windows.Forms.Keys.Delete:
                    e.Handled = true;
                    break;

                default:
                    // guarda a tecla para ser repassada ao display no KeyPress
                    teclaPress = e;
                    break;
            }
            txtInput.SelectionStart = txtInput.TextLength;
        }

        /// <summary>
        /// Entry point for a scanned code. The code is processed and the display cleared only after
        /// Loaded has finished, and before that it just stays in the display.
        /// </summary>
        public void CodBarraLeitor(string codigo)
        {
            ucDisplayOperador.DisplayInput = codigo;
            if (inicializou)
            {
                EnterBarra(ucDisplayOperador.DisplayInput, 0, 0, false, 0, false, false);
                ucDisplayOperador.DisplayInput = "";
                ucDisplayOperador.Focus();
            }
        }


        /// <summary>
        /// Rebuilds ItensDevolvidos from the items already stored on the sale's return record,
        /// creating that list when it is null. Each stored code is searched again. A found item is
        /// added as the same stored object, not a rebuilt one, and a missing one shows a message
        /// and is left out. Then the grid is refreshed and the process screen closed.
        /// </summary>
        private void CarregaItens()
        {
            if (bsPdv.VendaPdv.Devolucao.Itens == null)
            {
                bsPdv.VendaPdv.Devolucao.Itens = new List<DadosItemDevolucao>();
            }
            foreach (DadosItemDevolucao item in bsPdv.VendaPdv.Devolucao.Itens)
            {
                string qtde = "";
                PDV.BL.Produto prod = new BL.Produto();
                // Ajusta parametros busca
                try
                {
                    if (item.Qtde != 0)
                    {
                        bsBusca.QtdeVendaBusca = item.Qtde;
                    }
                }
                catch (Exception e1)
                {
                    bsBusca.QtdeVendaBusca = 0;
                }
                // The stored quantity is placed on the product before the search, so
                // AnalisaProduto sees it. A zero quantity leaves the shared search quantity at its
                // previous value.
                prod.produto.QtdeVenda = item.Qtde;
                // ajusta propriedades da busca para online
                bsBusca.PdvOnline = false;
                bsBusca.QtdeDigitoBalanca = bsPdv.Parametros.NumDigitoBalanca;
                bsBusca.PermiteInativo = false;
                if (bsBusca.TentaBuscar(item.CodBarra, ref prod.produto, false))
                {
                    prod.produto.CodBarraEmbal = qtde;
                    prod.ObsItemVenda = prod.ObsItemVenda;
                    PDV.BL.FNC.AnalisaProduto(ref prod.produto, item.CodBarra, item.VlrVenda, false, item.Qtde.ToDecimal() > 0, false, true);
                    ItensDevolvidos.Add(item);
                }
                else
                {
                    bsPdv.ExibirTelaMsg(new List<string> { (item.CodBarra == null ? "null" : item.CodBarra), bsBusca.UltimaMensagem });
                    bsBusca.UltimaMensagem = "";
                }
            }

            AtualizaListComanda(false);
            PDV.BL.bsPdv.FechaTelaProcesso();
        }


        /// <summary>
        /// Acts on the key in the keyEventArgs field, so a handler must have stored it first. Enter
        /// processes the display without reporting handled. Esc closes the window with DialogResult
        /// true. The observation and cancel keys only set their mode and move to the last row when
        /// the grid has rows. The add key opens product search, and Tab is swallowed.
        /// </summary>
        public void ComandosTela(out bool handled)
        {
            handled = false;
            if (keyEventArgs.Key == Key.Return || keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                // ENTER
                EnterBarra(ucDisplayOperador.DisplayInput, 0, 0, false, 0, false, false);
                ucDisplayOperador.DisplayInput = "";
                ucDisplayOperador.Focus();
            }
            else if (keyEventArgs.Key == Key.Escape || keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                // ESC
                this.DialogResult = true;
                handled = true;
            }
            else if (keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodAdicionaObsProduto.Value))
            {
                EmProcessoObs = true;
                if (lstVenda.Items.Count > 0)
                {
                    lstVenda.Focus();
                    FocoListaFuncao();
                }
            }
            else if (keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodCancProduto.Value))
            {
                EmProcessoCancelamento = true;
                // scrolla automaticamente para o último item da lista
                if (lstVenda.Items.Count > 0)
                {
                    FocoListaFuncao();
                }
            }
            else if (keyEventArgs.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodAdicionaProduto.Value))
            {
                AdicionarItem();
                handled = true;
            }
            else if (keyEventArgs.Key == Key.Tab)
            {
                handled = true;
            }
        }
        #region "Lista Venda"

        /// <summary>
        /// Rebuilds the grid from ItensDevolvidos with 1-based Indice values. Each line total is
        /// added after rounding to 2 places. The top line repeats the last item, the grid scrolls
        /// to it, and the rounded total goes to this window and to the sale window's
        /// SetaValeTroca_UI.
        /// </summary>
        private void AtualizaListComanda(bool vendeItem)
        {
            List<ModeloProdutoVenda> lstComandaProd = new List<ModeloProdutoVenda>();
            ModeloProdutoVenda prod = null;
            ValorTotalDevolucao = 0;
            string nomeProduto = "";
            for (int i = 0; i < ItensDevolvidos.Count; i++)
            {
                prod = new ModeloProdutoVenda();
                prod.Indice = i + 1;
                prod.CodBarra = ItensDevolvidos[i].CodBarra;
                nomeProduto = ItensDevolvidos[i].Descricao;
                // Names of up to 22 characters after trimming are kept as they are. Longer ones
                // become their first 19 characters plus "...", so a 30-character name shows as 22
                // characters.
                prod.Descricao = nomeProduto.TrimEnd(Array.Empty<char>()).Length <= 22 ? nomeProduto : nomeProduto.Truncate(19).TrimEnd(Array.Empty<char>()) + "...";
                prod.Quantidade = ItensDevolvidos[i].Qtde;
                prod.Unidade = ItensDevolvidos[i].Unidade;
                prod.ValorSubTotal = ItensDevolvidos[i].VlrTotal;
                prod.VlrPrecoUnitario = ItensDevolvidos[i].VlrVenda;
                prod.Observacao = ItensDevolvidos[i].Observacao;
                lstComandaProd.Add(prod);
                
                this.ValorTotalDevolucao += Math.Round(prod.ValorSubTotal, 2);
            }

            lstVenda.ItemsSource = lstComandaProd;

            // prod keeps the last built row, so it is null only when the list is empty.
            if (prod == null)//Primeira Venda ou após pagar a _comanda
            {
                SetaDisplayTL_UI("");
            }
            else if (prod.Quantidade.SubstractDecimalPart() == 0)//Ultimo Item incluido numero sem decimais
                SetaDisplayTL_UI(prod.Quantidade.ToDecimalFormat(0) + " " + prod.Unidade + " X " + nomeProduto.Truncate(30));
            else
                SetaDisplayTL_UI(prod.Quantidade.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE) + " " + prod.Unidade + " X " + nomeProduto.Truncate(30));

            // forca scrollar para último item incluso na grid de produtos
            if (lstComandaProd.Count > 0)
            {
                lstVenda.ScrollIntoView(lstComandaProd.Last());
            }

            decimal rounded = ValorTotalDevolucao.ToDecimal(2);
            // The format uses the current culture's separators, so 1234.5 shows as "R$1.234,50"
            // under pt-BR.
            this.txtTotal.Text = "R$" + rounded.ToString("###,###,##0.00");
            GBL.FrmVendaREF.SetaValeTroca_UI(rounded);
        }

        /// <summary>
        /// Clears the grid selection and sends focus back to the operator display, ready for the
        /// next code.
        /// </summary>
        private void VoltaFocoUc()
        {
            this.lstVenda.SelectedIndex = -1;
            ucDisplayOperador.Focus();
        }

        /// <summary>
        /// Selects, scrolls to and focuses the last row. A row whose container has not been
        /// generated yet gives a null container, and that NullReferenceException is only logged. On
        /// an empty grid GetItemAt(-1) would throw, which is why callers check Items.Count first.
        /// </summary>
        private void FocoListaFuncao()
        {
            try
            {
                int count = this.lstVenda.Items.Count - 1;
                this.lstVenda.SelectedItem = this.lstVenda.Items.GetItemAt(count);
                this.lstVenda.ScrollIntoView(this.lstVenda.SelectedItem);
                (this.lstVenda.ItemContainerGenerator.ContainerFromItem(this.lstVenda.SelectedItem) as UIElement).Focus();
            }
            catch (NullReferenceException ex)
            {
                FNC.GravaLogInfo("Exceção ((UIElement)this.lstVenda.ItemContainerGenerator.ContainerFromItem null ocorreu FrmComanda:FocoListaFuncao. exception:" + ex.Message);
            }
        }

        /// <summary>
        /// True while an observation or cancellation is pending. lstVenda_SelectionChanged uses it
        /// to decide whether a row may stay selected.
        /// </summary>
        public bool EmFuncao()
        {
            bool emFuncao = false;

            bool cancelar = EmProcessoCancelamento;
            bool observacao = EmProcessoObs;

            if (cancelar || observacao)
                emFuncao = true;
            return emFuncao;
        }
        #endregion

        #region "KeyDown"

        /// <summary>
        /// Turns the WinForms key saved by PermiteComandoTecla into a WPF KeyDown and passes it to
        /// txtDisplayInput_KeyDown, which refreshes the keyEventArgs field. It uses the keyboard's
        /// active source, or else this window's source. If neither exists, keyEventArgs keeps its
        /// previous value.
        /// </summary>
        private void AdicionarKey(object sender)
        {
            Key key = KeyInterop.KeyFromVirtualKey((int)teclaPress.KeyCode);
            if (Keyboard.PrimaryDevice.ActiveSource != null)
            {
                // usa a fonte de entrada ativa do teclado
                KeyEventArgs keyEventArgs1 = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, key)
                { RoutedEvent = Keyboard.KeyDownEvent };
                this.txtDisplayInput_KeyDown(sender, keyEventArgs1);
            }
            else
            {
                PresentationSource presentationSource = PresentationSource.FromVisual(this);
                if (presentationSource != null)
                {
                    // envia mensagem para si mesmo
                    KeyEventArgs keyEventArgs1 = new KeyEventArgs(Keyboard.PrimaryDevice, presentationSource, 0, key)
                    { RoutedEvent = Keyboard.KeyDownEvent };
                    this.txtDisplayInput_KeyDown(sender, keyEventArgs1);
                }
            }
        }


        private static void ExibirDigito(UcDisplay dsp, KeyEventArgs e, bool ecoaBarra, int digitos)
        {
            // Converte o codigo windows obtido no preview
            short val = (short)GBL.ConvertKeyShort(e);
            // convete para keycode do windows forms, para usar a mesma propriedade dos codigos da automação
            // cuja compatibilidade o keycode forms é total,
            // pois a tela originalmente era winform transcrita para WPF para reuso na venda
            WinFormsKey win = (WinFormsKey)val;
            long _val = (int)win;
            // With the display full, any key except backspace falls through without changes, and
            // e.Handled is not set.
            if (dsp.txtDisplayInput.MaxLength == dsp.DisplayInput.Length && _val != PDV.BL.bsPdv.Teclado.CodBackspace)
            {
                // display cheio: somente a tecla apagar é tratada
            }
            else
            {
                // Each selected character is erased on TECBLO one by one, so the device's display
                // stays the same length as the on-screen text. Then the selection is removed from
                // DisplayInput.
                if (dsp.SelectionLength > 0)
                {
                    if (PDV.BL.bsPdv.TECBLO != null)
                    {
                        int i = dsp.SelectionLength;
                        while (i > 0)
                        {
                            PDV.BL.bsPdv.TECBLO.Apaga();
                            i--;
                        }
                    }
                    dsp.DisplayInput = dsp.DisplayInput.Remove(dsp.SelectionStart, dsp.SelectionLength);
                }
                // limita a quantidade de casas decimais digitadas
                if (digitos >= 2 && dsp.MaxLength >= 9 && dsp.MaxLength <= 15 && dsp.SelectionLength == 0 &&
                    _val != PDV.BL.bsPdv.Teclado.CodBackspace && _val != PDV.BL.bsPdv.Teclado.CodVirgula && _val != PDV.BL.bsPdv.Teclado.CodVezes)
                {
                    string dot = dsp.DisplayInput.Replace(".", "");
                    if (dsp.MaxLength == 10 || dsp.MaxLength == 12 || dsp.MaxLength == 15)
                    {
                        if (dot.IndexOf(',') > -1)
                        {
                            if (dot.Split(',')[1].Length == digitos)
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (dot.Length == dsp.MaxLength - 4)
                            {
                                return;
                            }
                        }
                    }
                }
                if (PDV.BL.bsPdv.TECBLO != null)
                {
                    // Backspace removes the last character of a non-empty display. The device
                    // erase is sent only when ecoaBarra is set and the display is under the length
                    // limits tested below.
                    if (_val == PDV.BL.bsPdv.Teclado.CodBackspace)
                    {
                        if (dsp.DisplayInput.Trim() != "")
                        {
                            if (PDV.BL.bsPdv.TECBLO.It_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC && dsp.DisplayInput.Length < 33 || dsp.DisplayInput.Length < 40)
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.Apaga();
                            }
                            dsp.DisplayInput = dsp.DisplayInput.Substring(0, dsp.DisplayInput.Length - 1);
                        }
                    }
                    else
                    {
                        if (dsp.DisplayInput.Length < dsp.MaxLength)
                        {
                            #region "Numérico"

                            // Digit keys are matched by the configured code or by the WinForms
                            // D0-D9 key. They are only echoed to TECBLO, and this method does not
                            // add the digit to DisplayInput.
                            if ((_val == PDV.BL.bsPdv.Teclado.CodZero) || (win == WinFormsKey.D0))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("0", dsp.txtDisplayInput);
                            }
                            else if (_val == PDV.BL.bsPdv.Teclado.CodUm || (win == WinFormsKey.D1))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("1", dsp.txtDisplayInput);
                            }
                            else if (_val == PDV.BL.bsPdv.Teclado.CodDois || (win == WinFormsKey.D2))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("2", dsp.txtDisplayInput);
                            }
                            else if (_val == PDV.BL.bsPdv.Teclado.CodTres || (win == WinFormsKey.D3))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("3", dsp.txtDisplayInput);
                            }
                            else if (_val == PDV.BL.bsPdv.Teclado.CodQuatro || (win == WinFormsKey.D4))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("4", dsp.txtDisplayInput);
                            }
                            else if (_val == PDV.BL.bsPdv.Teclado.CodCinco || (win == WinFormsKey.D5))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("5", dsp.txtDisplayInput);
                            }
                            else if (_val == PDV.BL.bsPdv.Teclado.CodSeis || (win == WinFormsKey.D6))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("6", dsp.txtDisplayInput);
                            }
                            else if (_val == PDV.BL.bsPdv.Teclado.CodSete || (win == WinFormsKey.D7))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("7", dsp.txtDisplayInput);
                            }
                            else if (_val == PDV.BL.bsPdv.Teclado.CodOito || (win == WinFormsKey.D8))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("8", dsp.txtDisplayInput);
                            }
                            else if (_val == PDV.BL.bsPdv.Teclado.CodNove || (win == WinFormsKey.D9))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("9", dsp.txtDisplayInput);
                            }
                            #endregion
                            else if (_val == PDV.BL.bsPdv.Teclado.CodVirgula)
                            {
                                string temp = dsp.DisplayInput;
                                // No comma is accepted right after ',' or '*'. Once the text has
                                // both '*' and ',', each comma adds another observation code
                                // separator, as in "3*789,12," after "3*789,12".
                                if (temp.EndsWith(",") || temp.EndsWith("*"))
                                {
                                    e.Handled = true;
                                    return;
                                }
                                else if (temp.IndexOf('*') != -1 && temp.IndexOf(",") != -1)
                                {
                                    if (ecoaBarra)
                                        PDV.BL.bsPdv.TECBLO.ExibirTextoImput(",", dsp.txtDisplayInput);
                                    dsp.DisplayInput = dsp.DisplayInput + ",";
                                }
                                else
                                {
                                    // Without '*', a comma is added only when there is none yet,
                                    // or the text has ':' and no second comma, and never when the
                                    // text contains '.'. So "789" becomes "789," but "789,1" stays
                                    // as it is.
                                    bool existeVir = temp.IndexOf(',') >= 0;
                                    if (existeVir) temp = temp.Remove(temp.IndexOf(','), 1);
                                    bool jaTemVir = (temp.IndexOf(',') >= 0 || temp.IndexOf(',') > temp.IndexOf(':'));
                                    temp = dsp.DisplayInput;
                                    if ((!existeVir || temp.IndexOf(':') != -1 && !jaTemVir) && (dsp.DisplayInput.IndexOf('.') == -1))
                                    {
                                        if (ecoaBarra)
                                            PDV.BL.bsPdv.TECBLO.ExibirTextoImput(",", dsp.txtDisplayInput);
                                        dsp.DisplayInput = dsp.DisplayInput + ",";
                                    }
                                }
                            }
                            else if (_val == PDV.BL.bsPdv.Teclado.CodVezes && !(dsp.DisplayInput.IndexOf("*") != -1))
                            {
                                if (ecoaBarra)
                                    PDV.BL.bsPdv.TECBLO.ExibirTextoImput("*", dsp.txtDisplayInput);
                                dsp.DisplayInput = dsp.DisplayInput + "*";
                            }
                            else if (dsp.DInputMode == Helpers.Enumerates.DisplayInputMode.Text && 
                                PDV.BL.bsPdv.Teclado != null && PDV.BL.bsPdv.Teclado.Descricao.Equals("PCAT", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // o teclado pcat envia 2 teclas iguais, ignora aqui esta segunda tecla
                                return;
                            }
                        }
                    }
                }
                // The caret goes to the end and the WPF event is marked handled. The WinForms
                // KeyPress keeps its own Handled value.
                dsp.SelectionStart = dsp.DisplayInput.Length;
                e.Handled = true;
            }
        }
        #endregion //Métodos

        #region "Eventos"
        /// <summary>
        /// The previous owner is saved before this window becomes GBL.TelaOwner, so Closing can
        /// restore it. The hint labels show a key's name only when it is one character long: "F2"
        /// or "D1" gives an empty label. Stored items load before inicializou is set, so scanned
        /// codes are not processed until then.
        /// </summary>
        private void frmDevolucaoProduto_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this;

            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
            ucDisplayOperador.Focus();
            // mudou este layout para aqui pois bloquava não preencher o Display
            ucDisplayOperador.LayoutInputBarra();
            // ajustando visual das teclas da mensagem
            txtAdicItem.Text = ConverteTeclas(bsPdv.Teclado.CodAdicionaProduto.Value).ToString().Length > 1 ? "" : ConverteTeclas(bsPdv.Teclado.CodAdicionaProduto.Value).ToString();
            txtObsItem.Text = ConverteTeclas(bsPdv.Teclado.CodAdicionaObsProduto.Value).ToString().Length > 1 ? "" : ConverteTeclas(bsPdv.Teclado.CodAdicionaObsProduto.Value).ToString();
            txtRemoveItem.Text = ConverteTeclas(bsPdv.Teclado.CodCancProduto.Value).ToString().Length > 1 ? "" : ConverteTeclas(bsPdv.Teclado.CodCancProduto.Value).ToString();
            // carregar itens.
            CarregaItens();
            inicializou = true;
        }

        /// <summary>
        /// Passes the key to GBL, stores it through txtDisplayInput_KeyDown and then runs
        /// ComandosTela on the same key. The order matters because ComandosTela reads the stored
        /// field.
        /// </summary>
        private void frmDevolucaoProduto_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.KeyDownTela(sender, e);
            this.txtDisplayInput_KeyDown(sender, e);

            bool handled = false;
            ComandosTela(out handled);
            if (handled)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Restores focus to the previous owner, then saves a copy of ItensDevolvidos as the return
        /// record's item list. A sale stays in progress when a coupon is open or any returned item
        /// exists. Errors are only logged as warnings, so the window still closes.
        /// </summary>
        private void frmDevolucaoProduto_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);

            try
            {
                PDV.BL.bsPdv.VendaPdv.Devolucao.Itens = ItensDevolvidos.ToList();
                DateTime agora = PDV.BL.FNC.RetornaDataHoraSistema();
                string vrNumVenda = PDV.BL.bsPdv.VendaPdv.NumeroVendaDia();
                PDV.BL.bsPdv.SetaGridHoraOperVenda(agora.ToShortTimeString(), "", vrNumVenda);
                BL.Status.EmProcessoVenda = PDV.BL.bsPdv.VendaPdv.CupomFAberto || ItensDevolvidos.Count > 0;
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso(ex.Message);
            }
        }

        private void frmDevolucaoProduto_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmDevolucaoProduto_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
        #region "TELA LISTVIEW COMANDA VENDA"
        /// <summary>
        /// Outside the observation or cancel modes, any selection is undone and focus goes back to
        /// the display, so rows can be chosen only while a mode is pending.
        /// </summary>
        private void lstVenda_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (EmFuncao())
            {
                e.Handled = true;
            }
            else
            {
                this.lstVenda.SelectedIndex = -1;
                this.ucDisplayOperador.Focus();
            }
        }

        /// <summary>
        /// While a mode is pending, Enter applies it to the selected row. Pressing the same mode
        /// key again asks for an item number instead. Esc clears both modes, and Tab goes back to
        /// the display.
        /// </summary>
        private void lstVenda_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (EmProcessoObs == true)
                {
                    this.ExibirFuncao(true);
                    e.Handled = true;
                    this.VoltaFocoUc();
                }
                else if (EmProcessoCancelamento == true)
                {
                    this.ExibirFuncao(true);
                    e.Handled = true;
                    this.VoltaFocoUc();
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                e.Handled = true;
                EmProcessoObs = false;
                EmProcessoCancelamento = false;
                this.VoltaFocoUc();
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodAdicionaObsProduto.Value))
            {
                if (EmProcessoObs == true)
                {
                    this.ExibirFuncao(false);
                    e.Handled = true;
                    this.VoltaFocoUc();
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodCancProduto.Value))
            {
                if (EmProcessoCancelamento == true)
                {
                    this.ExibirFuncao(false);
                    e.Handled = true;
                    this.VoltaFocoUc();
                }
            }
            else if (e.Key == Key.Tab)
            {
                this.ucDisplayOperador.Focus();
                this.lstVenda.SelectedIndex = -1;
            }
        }

        private void UcDisplay_GotFocus(object sender, RoutedEventArgs e)
        {
            lstVenda.SelectedIndex = -1;
        }
        #endregion

        #region "UC DISPLAY INPUT OPERADOR"

        /// <summary>
        /// Every WPF key that reaches the display, including the synthetic ones from AdicionarKey,
        /// is stored here for ComandosTela and ExibirDigito. Tab is swallowed so focus stays on the
        /// display.
        /// </summary>
        private void txtDisplayInput_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            this.keyEventArgs = e;
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                this.ucDisplayOperador.Focus();
            }
        }


        private void txtDisplayInputBarra_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // em pc que simula o tec leitor virtualmente (sem leitor real junto)
            // foi notado um problema de teclas perdidas;
            // com um delay maior que 0 as teclas não se perdem,
            // o valor depende do computador, por isso é configurável por pdv.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (bsPdv.Pdv.DelayLeitorPS2>0)
                {
                    // Thread.Sleep blocks the UI thread for the configured number of milliseconds
                    // on every key.
                    System.Threading.Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                }
            }
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            PermiteComandoTecla(sender, e);
        }

        /// <summary>
        /// Order matters: AdicionarKey refreshes keyEventArgs from teclaPress, ExibirDigito updates
        /// the display, and ComandosTela acts on that key. Characters the numeric check rejects are
        /// marked handled so the WinForms box does not insert them. Accepted characters are left
        /// for the box to insert.
        /// </summary>
        private void txtDisplayInputBarra_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            AdicionarKey(sender);
            ExibirDigito(this.ucDisplayOperador, keyEventArgs, true, 0);
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                {
                    System.Threading.Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                }
            }
            bool handled = false;
            ComandosTela(out handled);
            if (handled)
            {
                e.Handled = true;
            }
            if (!e.KeyChar.ToString().ToNumericString().IsNumber()) e.Handled = true;
        }


        #endregion


        #region OVERRIDED
        /// <summary>
        /// Key-up events also go to GBL.PreviewKeyDown, just like key-down events below.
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
        #endregion
        #endregion
    }    
}
