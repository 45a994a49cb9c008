/*
 * Edits one return record and its item lines, then posts stock movements for the quantities that
 * changed. The constructor creates the business object `bs` and an empty removed-items list. Load
 * either fills in defaults for a new record or loads an existing one. The add, change and remove
 * operations keep `bs.Itens` and the rows of `lstItens` in the same order, so one index addresses
 * both. ToConfirm saves the record, then posts stock entries or reversals for each item whose
 * quantity differs from its original. It also reverses each item removed in this session, and only
 * then hands control to the base form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draberix.Dialog;
using Draberix.Models;
using Draberix.Class;
using Draberix.Solus.MovEstoque;
using Draberix.Database;

namespace DevolucaoApp
{
    public partial class Form1: mdlBaseEdit
    {
        /// <summary>
        /// Holds the header record in `bs.Tab` and its lines in `bs.Itens`. Row N of `lstItens`
        /// always shows `bs.Itens[N]`, and every index-based add, change or removal depends on that
        /// alignment.
        /// </summary>
        bsCDDEVOLUCAO bs;
        /// <summary>
        /// The designer sets its font and starting text "R$ 0,00"; AtualizaLblTotal rewrites it
        /// after every change to the items.
        /// </summary>
        protected System.Windows.Forms.Label lblTotalDevolucao;

        /// <summary>
        /// Controls must exist before anything touches them, so InitializeComponent comes first.
        /// The removed list starts empty, so ToConfirm reverses stock only for items removed while
        /// this form is open.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            ItensRemovidos = new List<bsCDDEVOLUCAOITEM>();
            bs = new bsCDDEVOLUCAO(Global.Db, Global.SqlAss);
        }

        /// <summary>
        /// Opens the record for the form's ID and copies the header fields into the text boxes,
        /// with dates shown down to the minute. It then adds the item rows and refreshes the total.
        /// Load calls InicializarLista first, so the columns exist before rows are added. Any
        /// exception is logged and swallowed, which can leave the form partly filled.
        /// </summary>
        private void CarregarDados()
        {
            try
            {
                bs.Open(base.ID.ToInt());
                txtCodigo.AsInt = bs.Tab.CODDEVOLUCAO;
                txtObs.Text = bs.Tab.OBS;
                txtStatus.Text = bs.Tab.STATUS;
                txtDtCadastro.Text = bs.Tab.DHCADASTRO.ToString("dd/MM/yyyy HH:mm");
                txtDtAlteracao.Text = bs.Tab.DHALTER.ToString("dd/MM/yyyy HH:mm");

                CarregarItem();

                AtualizaLblTotal();
            }
            catch (Exception ex) { Global.Log.Save(ex); }
        }

        /// <summary>
        /// Formats to two decimals using the current culture's separator. When the text ends in
        /// "00", it returns the integer part instead: 12.00 gives "12", while 12.5 gives "12.50"
        /// (or "12,50").
        /// </summary>
        public static string DoFormat(decimal myNumber)
        {
            var s = string.Format("{0:0.00}", myNumber);

            if (s.EndsWith("00"))
            {
                return ((int)myNumber).ToString();
            }
            else
            {
                return s;
            }

        }

        /// <summary>
        /// Appends one row per item in `bs.Itens` order, with price and total at two decimals. It
        /// does not clear the list first, so it relies on InicializarLista having just emptied it.
        /// </summary>
        private void CarregarItem()
        {
            try
            {
                for (int cont = 0; cont < bs.Itens.Count; cont++)
                {
                    lstItens.AddItems(new string[] {
                        bs.Itens[cont].Tab.CODBARRA, bs.Itens[cont].Tab.DESCRICAO, bs.Itens[cont].Tab.QTDE.ToString(),
                        string.Format("{0:0.00}", bs.Itens[cont].Tab.PRECOVEND), string.Format("{0:0.00}", bs.Itens[cont].Tab.VLRTOTAL)});
                }
            }
            catch (Exception ex) { Global.Log.Save(ex); }
        }

        /// <summary>
        /// Opens the item dialog with a new empty item and the current item list. If the dialog
        /// sets neither `xExiste` nor `xAcc`, the item is appended to `bs.Itens` and as a new row.
        /// Otherwise the dialog's item overwrites the existing line at `frm.xIndex`, so a repeated
        /// product updates that line instead of adding a second one. The total is refreshed only
        /// when the dialog is confirmed.
        /// </summary>
        private void AdicionarItem()
        {
            try
            {
                frmProducaoItem frm = new frmProducaoItem();
                frm.Item = new bsCDDEVOLUCAOITEM(Global.Db, Global.SqlAss);
                frm.Itens = bs.Itens;

                if (frm.Confirmed())
                {
                    if (!frm.xExiste && !frm.xAcc)
                    {
                        bs.Itens.Add(frm.Item);
                        // The new item is last in `bs.Itens`, and the row is appended last to the
                        // list, so both share this index.
                        int index = bs.Itens.Count - 1;
                        lstItens.AddItems(new string[] {
                            bs.Itens[index].Tab.CODBARRA, bs.Itens[index].Tab.DESCRICAO, bs.Itens[index].Tab.QTDE.ToString(),
                            bs.Itens[index].Tab.PRECOVEND.ToString(), bs.Itens[index].Tab.VLRTOTAL.ToString()});

                    }
                    else
                    {
                        AlterandoItem(frm.Item, frm.xIndex);
                    }
                    AtualizaLblTotal();
                }
            }
            catch (Exception ex) { Global.Log.Save("AdicionarItem(), Exception:", ex); }
        }

        /// <summary>
        /// Works on the first selected row. The dialog gets a new item object filled by Assign from
        /// the selected line, plus the current barcode in `produtoAlterar`. `bs.Itens` is only
        /// rewritten through AlterandoItem after confirmation. If the dialog reports `xExiste` or
        /// `xAcc`, the line at `frm.xIndex` is overwritten instead of the selected one. The total
        /// is refreshed whether or not the dialog was confirmed.
        /// </summary>
        private void AlterarItem()
        {
            try
            {
                if (lstItens.SelectedIndices.Count != 0)
                {
                    int index = lstItens.SelectedIndices[0];
                    frmProducaoItem frm = new frmProducaoItem();
                    frm.Item = new bsCDDEVOLUCAOITEM(Global.Db, Global.SqlAss);
                    frm.produtoAlterar = bs.Itens[index].Tab.CODBARRA;
                    frm.Itens = bs.Itens;
                    frm.StatusForm = Draberix.Models.enmStatusForm.Alter;
                    frm.Item.Assign(bs.Itens[index]);

                    if (frm.Confirmed())
                    {
                        if (!frm.xExiste && !frm.xAcc)
                        {
                            AlterandoItem(frm.Item, index);
                        }
                        else
                        {
                            AlterandoItem(frm.Item, frm.xIndex);
                        }

                    }
                    AtualizaLblTotal();
                }
                else
                {
                    Msg.Warning("Selecione um item primeiro.");
                }
            }
            catch (Exception ex) { Global.Log.Save("AlterarItem(), Exception:", ex); }
        }

        /// <summary>
        /// Items taken out since the form opened. After a successful save, ToConfirm posts each
        /// one's `QTDE_Original` back as a Saida.
        /// </summary>
        private List<bsCDDEVOLUCAOITEM> ItensRemovidos { get; set; }

        /// <summary>
        /// After the user confirms, the item is kept in ItensRemovidos for the stock reversal. It
        /// is then removed from `bs.Itens` and from the list at the same index, so later rows stay
        /// aligned.
        /// </summary>
        private void RemoverItem()
        {
            try
            {
                if (lstItens.SelectedIndices.Count != 0)
                {
                    if (Msg.Question("Tem certeza que deseja remover este item?"))
                    {
                        int index = lstItens.SelectedIndices[0];
                        ItensRemovidos.Add(bs.Itens[index]);
                        bs.Itens.RemoveAt(index);
                        lstItens.Items.RemoveAt(index);
                        AtualizaLblTotal();
                    }
                }
                else
                {
                    Msg.Information("Selecione um item primeiro.");
                }
            }
            catch (Exception ex) { Global.Log.Save("RemoverItem(), Exception:", ex); }
        }

        /// <summary>
        /// Removes index 0 from both collections until `bs.Itens` is empty, recording each item for
        /// reversal. For example, three items take three passes, and the two collections stay
        /// aligned throughout.
        /// </summary>
        private void RemoverTodosItens()
        {
            try
            {
                if (lstItens.Items.Count != 0)
                {
                    if (Msg.Question("Tem certeza que deseja remover todos os itens?"))
                    {
                        while (bs.Itens.Count > 0)
                        {
                            ItensRemovidos.Add(bs.Itens[0]);
                            bs.Itens.RemoveAt(0);
                            lstItens.Items.RemoveAt(0);
                        }
                        AtualizaLblTotal();
                    }
                }
                else
                {
                    Msg.Information("Não existe itens a serem removido.");
                }
            }
            catch (Exception ex) { Global.Log.Save("RemoverTodosOsItens(), Exception:", ex); }
        }

        /// <summary>
        /// Returns true when something is missing, after showing one warning that lists every
        /// missing entry. Focus moves to `txtObs` only for the first entry found. The only check is
        /// an empty item list. On an exception, the result reflects what was collected before the
        /// failure.
        /// </summary>
        private bool FaltaPreencher()
        {
            string faltaPreencher = "";
            try
            {
                if (lstItens.Items.Count == 0)
                {
                    if (faltaPreencher == "")
                    {
                        txtObs.Select();
                    }
                    faltaPreencher += " - Itens da Devolução\n";
                }

                if (faltaPreencher != "")
                {
                    Msg.Warning("Falta preencher : \n" + faltaPreencher);
                }                    
                return (faltaPreencher != "");
            }
            catch (Exception ex)
            {
                Global.Log.Save("FaltaPreencher(), Exception:", ex);
                return (faltaPreencher != "");
            }
        }

        /// <summary>
        /// Builds a numeric pattern with the requested number of decimals: GetFormat(3) gives
        /// "#,###0.000" and GetFormat(2) gives "#,###0.00".
        /// </summary>
        private string GetFormat(int digitos)
        {
            string Format = "#,###0.";
            for (int count = 0; count < digitos; count++)
            {
                Format += "0";
            }
            return Format;
        }

        /// <summary>
        /// Clears the list and defines five columns. Their order must match the string arrays that
        /// every row insertion and AlterandoItem build: barcode, description, quantity, price,
        /// total.
        /// </summary>
        private void InicializarLista()
        {
            lstItens.Clear();
            lstItens.AddColumn("CodBarra", 100);
            lstItens.AddColumn("Descrição", 240);
            lstItens.AddColumn("Quantidade", 75, GetFormat(3), HorizontalAlignment.Right);
            lstItens.AddColumn("Preço Venda", 75, GetFormat(2), HorizontalAlignment.Right);
            lstItens.AddColumn("Valor Total", 75, GetFormat(2), HorizontalAlignment.Right);
        }

        /// <summary>
        /// The total is computed from the stored `VLRTOTAL` values in `bs.Itens`, not from the list
        /// text. An empty list sums to 0 and shows "R$ 0.00" or "R$ 0,00", depending on culture.
        /// </summary>
        private void AtualizaLblTotal()
        {
            decimal totalProdutos = CalculaTotalItens();
            lblTotalDevolucao.Text = "R$ " + String.Format("{0:0.00}", totalProdutos);
        }

        private decimal CalculaTotalItens()
        {
            decimal total = 0;
            for (int i = 0; i < bs.Itens.Count; i++)
            {
                total = total + (bs.Itens[i].Tab.VLRTOTAL);
            }
            return total;
        }

        /// <summary>
        /// Writes the edited item into `bs.Itens[index]` through Assign, then rebuilds that row.
        /// Clearing SubItems also resets the first column and the row colours. So the colours are
        /// saved first and restored last, keeping the owner-drawn alternating look, and Text is set
        /// again before the other four values are added.
        /// </summary>
        private void AlterandoItem(bsCDDEVOLUCAOITEM item, int index)
        {
            try
            {
                bs.Itens[index].Assign(item);
                Color BackColor = lstItens.Items[index].BackColor;
                Color ForeColor = lstItens.Items[index].ForeColor;
                lstItens.Items[index].SubItems.Clear();
                lstItens.Items[index].Text = item.Tab.CODBARRA;
                lstItens.Items[index].SubItems.AddRange(new string[]{ item.Tab.DESCRICAO, item.Tab.QTDE.ToString(),
                        String.Format("{0:0.00}", item.Tab.PRECOVEND), String.Format("{0:0.00}", item.Tab.VLRTOTAL)  });
                lstItens.Items[index].BackColor = BackColor;
                lstItens.Items[index].ForeColor = ForeColor;
            }
            catch (Exception ex) { Global.Log.Save("AlterandoItem(), Exception:", ex); }
        }

        #region Eventos

        /// <summary>
        /// While the item group is enabled, F9, F10 and F11 work anywhere on the form and return
        /// true, so the key is consumed. `WParam` carries only the key code, so Shift+F9 also
        /// matches F9. When the record is read-only, the keys pass through to the base form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (grpItens.Enabled)
            {
                switch ((Keys)msg.WParam)
                {
                    case Keys.F9:
                        AdicionarItem();
                        return true;
                    case Keys.F10:
                        RemoverItem();
                        return true;
                    case Keys.F11:
                        AlterarItem();
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// For a new record, sets today's server date, shows the next generated code and starts
        /// with status "AB". For an existing record, loads it; status "BT" or "PC" disables both
        /// groups, which makes the record read-only and turns off the item shortcuts.
        /// </summary>
        private void frmProducao_Load(object sender, EventArgs e)
        {
            string data = Global.Db.DateTimeServer().ToString("dd/MM/yyyy");
            if (base.StatusForm == enmStatusForm.Insert)
            {
                txtDtCadastro.Text = data;
                txtCodigo.Text = Global.Dbu.GeneratorID("CDDEVOLUCAO", "CODDEVOLUCAO", enmTypeGenerator.gnOnlyValue).ToString();
                InicializarLista();
                txtStatus.Text = "AB";
            }
            else if (StatusForm == enmStatusForm.Alter)
            {
                InicializarLista();
                CarregarDados();
                if (txtStatus.Text == "BT" || txtStatus.Text == "PC")
                {
                    grpItens.Enabled = false;
                    grpGeral.Enabled = false;
                }
            }

            txtObs.Select();
        }

        /// <summary>
        /// With the item group disabled, nothing is validated or saved; the base confirmation runs
        /// directly. Otherwise the record is saved as an insert or an update. Stock posting and
        /// `base.ToConfirm` happen only when the save reports success.
        /// </summary>
        public override void ToConfirm()
        {
            if (grpItens.Enabled)
            {
                if (!FaltaPreencher())
                {
                    bs.Tab.OBS = txtObs.Text;
                    bool salvocorreto = false;
                    if (base.StatusForm == enmStatusForm.Insert)
                    {
                        bs.Tab.STATUS = "AB";
                        // On insert, the change time equals the creation time, so the first stock
                        // movements carry the creation timestamp.
                        bs.Tab.DHCADASTRO = ConvertValue.ToDateTime(Global.Db.getDbDateValue(enmTypeDateField.DateTime, DateTime.Now));
                        bs.Tab.DHALTER = bs.Tab.DHCADASTRO;
                        salvocorreto = bs.Save(Draberix.Sql_Assistant.enmCrud.Insert);
                    }
                    else
                    {
                        bs.Tab.DHALTER = ConvertValue.ToDateTime(Global.Db.getDbDateValue(enmTypeDateField.DateTime, DateTime.Now));
                        salvocorreto = bs.Save(Draberix.Sql_Assistant.enmCrud.Update);
                    }

                    if (salvocorreto)
                    {
                        AlterarEstoque alterarEstoque = new AlterarEstoque(Global.Db, Global.Dbu, Global.Params.Vendas.IdCdTipoEstoque, 0, "", true);
                        foreach (bsCDDEVOLUCAOITEM Item in bs.Itens) // produtos adicionados ou alterados
                        {
                            try
                            {
                                // The stock change is the difference from the original quantity.
                                // For example, original 2 and now 5 posts an Entrada of 3, while
                                // original 5 and now 2 posts a Saida of 3 described as "Estorno".
                                // Each item has its own try, so one failure is logged and the rest
                                // still post.
                                if (Item.Tab.QTDE != Item.Tab.QTDE_Original)
                                {
                                    string descMov;
                                    decimal QtdeAlterada = Item.Tab.QTDE - Item.Tab.QTDE_Original;
                                    decimal quantidade = Math.Abs(QtdeAlterada);
                                    TipoMovimentacao tipoMov = (QtdeAlterada > 0 ?
                                        Draberix.Solus.MovEstoque.TipoMovimentacao.Entrada : Draberix.Solus.MovEstoque.TipoMovimentacao.Saida);
                                    descMov = "Devolução " + (tipoMov == Draberix.Solus.MovEstoque.TipoMovimentacao.Entrada ? 
                                        "Entrada " : "Estorno ") + bs.Tab.DHALTER.ToString("dd/MM/yyyy HH:mm:ss");
                                    alterarEstoque.Alterar_Estoque(Item.Tab.CODBARRA, quantidade, descMov, tipoMov,
                                        "CREDITO_CLI", 0, "", bs.Tab.DHALTER);
                                }
                            }
                            catch { Global.Log.Save("Erro ao movimentar o estoque do produto " + Item.Tab.CODBARRA); }
                        }
                        // Removed items are reversed by posting their QTDE_Original as a Saida.
                        foreach (bsCDDEVOLUCAOITEM ItemRemovido in ItensRemovidos)  // produtos removidos
                        {
                            // With an original quantity of zero there is nothing to reverse, so
                            // the item is skipped.
                            if (ItemRemovido.Tab.QTDE_Original == 0)
                                continue;
                            try
                            {
                                // The description uses the server's current time, while the
                                // movement itself is dated `bs.Tab.DHALTER`.
                                string descMov = "Devolução Estorno " + Global.Db.DateTimeServer().ToString("dd/MM/yyyy HH:mm:ss");
                                alterarEstoque.Alterar_Estoque(ItemRemovido.Tab.CODBARRA, ItemRemovido.Tab.QTDE_Original, descMov,
                                    Draberix.Solus.MovEstoque.TipoMovimentacao.Saida,
                                    "CREDITO_CLI", 0, "", bs.Tab.DHALTER);
                            }
                            catch { Global.Log.Save("Erro ao estornar o estoque do produto " + ItemRemovido.Tab.CODBARRA); }
                        }

                        // The saved code is handed to the base form as its central object before
                        // the base confirmation runs.
                        base.ID.CentralObject = bs.Tab.CODDEVOLUCAO;
                        base.ToConfirm();
                    }
                }
            }
            else
            {
                base.ToConfirm();
            }
        }

        /// <summary>
        /// Double-click, the buttons and the menu items all route to the same three item operations
        /// as the function keys.
        /// </summary>
        private void lstItens_DoubleClick(object sender, EventArgs e)
        {
            AlterarItem();
        }

        private void btnAdicionar_Click(object sender, EventArgs e)
        {
            AdicionarItem();
        }

        private void btnAlterar_Click(object sender, EventArgs e)
        {
            AlterarItem();
        }

        private void btnRemover_Click(object sender, EventArgs e)
        {
            RemoverItem();
        }

        private void btnRemoverTodos_Click(object sender, EventArgs e)
        {
            RemoverTodosItens();
        }

        #region PopUpMenu

        /// <summary>
        /// Adicionar is always available; changing or removing items needs at least one row in the
        /// list.
        /// </summary>
        private void popListMenu_Opening(object sender, CancelEventArgs e)
        {
            if (lstItens.Items.Count > 0)
            {
                adicionarToolStripMenuItem.Enabled = true;
                alterarItemToolStripMenuItem.Enabled = true;
                exluirItemToolStripMenuItem.Enabled = true;
                excluirTodosToolStripMenuItem.Enabled = true;
            }
            else
            {
                adicionarToolStripMenuItem.Enabled = true;
                alterarItemToolStripMenuItem.Enabled = false;
                exluirItemToolStripMenuItem.Enabled = false;
                excluirTodosToolStripMenuItem.Enabled = false;
            }
        }

        private void adicionarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AdicionarItem();
        }

        private void alterarItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlterarItem();
        }

        private void exluirItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoverItem();
        }

        private void excluirTodosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoverTodosItens();
        }

        #endregion

        /// <summary>
        /// Besides the function keys, Delete removes the selected item and Enter opens it for
        /// change.
        /// </summary>
        private void lstItens_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F9)
            {
                AdicionarItem();
            }
            if ((e.KeyData == Keys.F10) || (e.KeyData == Keys.Delete))
            {
                RemoverItem();
            }
            if ((e.KeyData == Keys.Return) || (e.KeyData == Keys.F11))
            {
                AlterarItem();
            }
        }

        #endregion
    }
}
