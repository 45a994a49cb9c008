using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Draberix.Database;

/*
 * Este Form será aberto quando houver produtos inválidos.
 * Ele mostra uma lista com a descrição dos produtos inválidos, onde 
 * o usuário poderá dar um check nos itens para alteração em lote, caso 
 * haja necessidade.
 * Caso ele optar por fazer alteração em lote, é aberta uma outra tela onde poderá ser alterada todas 
 * as informações que este produto tem direito no sistema, por exemplo: Peso, Código EAN, Classificação 
 * Fiscal, Forma de divisão de pesagem, TGA.
 * 
 * Após ele concluir sua alteração será solicitado a confirmação das alterações
 * para cada um dos produtos alterados, e se cancela as alterações a tela anterior tem os mesmos
 * dados, permitindo que ele faça outra alteração.
 * 
 * 
 * Comportamento da venda dos produtos para o pdv eletrônico.
 * 
 * Em caso de produtos inválidos que enviem código de barras pelo robô para a tabela PRODUTO_BARRA
 * o sistema irá importar somente os itens que estiverem corretos conforme a regra negocial, apresentando um form com os itens inválidos.
 * 
 */

namespace Draberix.Solus.EnviaProdPDV {
    public partial class frmProdutosInvalidos : Form {
        private List<FuncoesSynoza.ParamProd> p;
        private FuncoesSynoza fnc;
        private Boolean validacaoVendaEletronica;
        public bool todosProdutos = false;

        /// <summary>
        /// Each message in msgsErro becomes one list item, and p must be in the same order. Items
        /// start with the product code before '|', matching the "Cód | Descrição | Dados inválidos"
        /// header.
        /// </summary>
        public frmProdutosInvalidos(Boolean validacaoVendaEletronica, FuncoesSynoza fnc, List<FuncoesSynoza.ParamProd> p, List<string> msgsErro) {
            InitializeComponent();
            lblTitulo.Text = "Existe um pdv que utiliza venda eletrônica e os produtos abaixo não serão vendidos:";
            this.validacaoVendaEletronica = validacaoVendaEletronica;
            this.fnc = fnc;
            this.p = p;
            foreach (string s in msgsErro)
                chkList.Items.Add(s);
        }

        private void setarStatusItens(Boolean status) {
            CheckState state = (status) ? CheckState.Checked : CheckState.Unchecked;

            for (int i = 0; i < chkList.Items.Count; i++) {
                chkList.SetItemCheckState(i, state);
            }
        }

        /// <summary>
        /// While loading, the list and every button are disabled so nothing changes during the
        /// batch load.
        /// </summary>
        private void exibirAviso(bool aguarde) {
            picWait.Visible = aguarde;
            lblAviso.Text = (aguarde) ? "Carregando os produtos. Aguarde..." : "";
            chkList.Enabled = btnMarcar.Enabled = btnDesmarcar.Enabled = btnConfirmar.Enabled = btnAltLote.Enabled = !aguarde;
        }

        /// <summary>
        /// If items remain, the user must confirm; OKCancel's Cancel keeps the dialog open. With an
        /// empty list it closes with OK at once.
        /// </summary>
        private void btnConfirmar_Click(object sender, EventArgs e) {
            if (chkList.Items.Count > 0) {
                if (MessageBox.Show("Existem produtos não corrigidos e não serão vendidos." +
                    Environment.NewLine + "Deseja continuar?", "", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    DialogResult = DialogResult.OK ;
            }
            else
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Builds an IN clause from the codes of the checked items. For example, "12|..." and
        /// "7|..." give " where codprod in(12, 7)". Convert.ToInt32 throws if the text before '|'
        /// is not a number.
        /// </summary>
        private void btnAltLote_Click(object sender, EventArgs e) {
            if (chkList.CheckedItems.Count > 0) {                
                string where = " where codprod in(";
                int cont = 0;
                List <string> itensRemover = new List<string>();

                foreach (string item in chkList.CheckedItems) {
                    itensRemover.Add(item);
                    cont++;
                    if (cont == chkList.CheckedItems.Count)
                        where += Convert.ToInt32(item.ToString().Split('|')[0]).ToString();
                    else
                        where += Convert.ToInt32(item.ToString().Split('|')[0]).ToString() + ", ";
                }

                where += ")";
                exibirAviso(true);
                frmAlteracaoLote frmAlt = new frmAlteracaoLote(1);
                frmAlt.AdicionarProdutos(where);
                exibirAviso(false);

                // The list is only rebuilt when the batch dialog closes with Cancel and has no
                // items left. Otherwise nothing changes.
                if (frmAlt.ShowDialog() == DialogResult.Cancel) {
                    if (frmAlt.ItensNaLista() == 0) {
                        foreach (string item in itensRemover) {
                            // Checked items are revalidated from the database. Valid ones are
                            // updated; invalid ones come back at the end with their new message.
                            chkList.Items.Remove(item);
                        }
                        string sql = fnc.SQLProdutos + where;
                                                
                        DataSet ds = fnc._db.AsDataset(sql);
                        cont = 0;
                        for (; cont < ds.Tables[0].Rows.Count; cont++) {
                            FuncoesSynoza.ParamProd _p = new FuncoesSynoza.ParamProd();
                            string retErro = fnc.AtualizaDadosProduto(ref _p, cont, ds, validacaoVendaEletronica);
                            p.Remove(_p);

                            if (retErro == "") {
                                fnc.AtualizaProduto(_p, false);
                            }
                            else {
                                chkList.Items.Add(retErro);
                                p.Add(_p);
                            }
                            // The dialog closes with OK as soon as no invalid product remains.
                            if (p.Count == 0)
                                DialogResult = DialogResult.OK;
                        }
                    }
                }
            }
            else { 
                MessageBox.Show("Selecione um ou mais itens."); 
            }
        }

        /// <summary>
        /// Expects a selected item; the KeyUp handler checks this before calling. The product is
        /// edited, then reread and revalidated.
        /// </summary>
        private void chkList_DoubleClick(object sender, EventArgs e){
            int iChk = chkList.SelectedIndex;
            if (iChk < 0)
                return;
            string str = chkList.Items[chkList.SelectedIndex].ToString();
            int codprod = Convert.ToInt32(str.Substring(0, str.IndexOf('|')));            
            int cod = codprod;

            if (codprod > 0) {
                CadProdutos.Alterar(ref codprod);
            }
            // The item and its p entry are removed at the same index. A still-invalid product is
            // appended to both, so the two lists stay aligned.
            chkList.Items.RemoveAt(iChk);
            p.RemoveAt(iChk);
            string sql = fnc.SQLProdutos + " where codprod = " + cod.ToString();
            DataSet ds = fnc._db.AsDataset(sql);
            FuncoesSynoza.ParamProd _p = new FuncoesSynoza.ParamProd();
            string retErro = fnc.AtualizaDadosProduto(ref _p, 0, ds, validacaoVendaEletronica);
            if (retErro == "") {
                if (todosProdutos) {
                    fnc.AddFieldProduto(_p);
                    fnc.GravaScript(fnc._ast.BuildInsert());
                }
                else {
                    fnc.AtualizaProduto(_p, false);
                }                
            }
            else {
                chkList.Items.Add(retErro);
                p.Add(_p);
            }            
            if (p.Count == 0)
                DialogResult = DialogResult.OK;  
        }

        private void chkList_KeyUp(object sender, KeyEventArgs e) {
            // Enter on a selected item acts as a double-click.
            if ((chkList.SelectedIndex > -1) && (e.KeyCode == Keys.Return)) {
                chkList_DoubleClick(sender, e);
            }        
        }

        private void btnMarcar_Click(object sender, EventArgs e) {
            setarStatusItens(true);            
        }

        private void btnDesmarcar_Click(object sender, EventArgs e) {
            setarStatusItens(false);            
        }
    }
}
