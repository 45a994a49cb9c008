/*
 * Moves the marked items of one table's open order to another table on a touch terminal. When the
 * form is shown, MesaOrigem asks for the source table and InserirItensLista fills the list from
 * CMTCOMANDAVDA, adding computed couvert and consumação rows; MesaDestino then asks for the
 * destination. Clicking a row toggles an "x" in its first column and adjusts the marc counter.
 * confirmar validates both tables and calls ItensSelecionados, which moves stored items, inserts
 * new rows for marked computed charges, removes the moved rows from the list and updates the
 * CMTCOMANDAS status. Exceptions are logged through Global.logEvt and not rethrown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Draberix.Controls;

namespace Touch
{
    public class frmTranferirItens : frmDialog
    {
        private bsCMTCOMANDAVDA comanda = new bsCMTCOMANDAVDA(Global.dB.Dados, Global.dB.SqlAss);
        /// <summary>
        /// Counts marks made by clicks: it goes up when a row gets its "x" and down when the mark
        /// is removed. confirmar reads it only to decide whether to ask the user to select items.
        /// </summary>
        int marc = 0; //verifica se há itens marcados.
        private Button button1;
        private Button btnCancelarMesa;
        private talsatorTextBox txtMesaDestino;
        private Label label1;
        private Label lblMesa;
        private talsatorTextBox txtMesaOrigem;
        /// <summary>
        /// Rows have the columns Marc, CODBARRA, DESCRICAO and QTDE, plus two zero-width columns,
        /// ID and VLRTOTAL. The hidden columns are read back through getField when transferring and
        /// when drawing.
        /// </summary>
        private talsatorListview listItensOrigem;
        private System.ComponentModel.IContainer components = null;

        public frmTranferirItens()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the columns and reloads the list for the table in txtMesaOrigem; MesaOrigem
        /// calls it each time a source table is accepted.
        /// </summary>
        private void InserirItensLista() // coloca os itens da comanda no listView;
        {
            try
            {
                // These base widths in pixels are used as they are when the owner is at most
                // 800x600. Otherwise they become proportions of a 400-pixel reference width.
                int coluMarc = 15;
                int coluCodBarra = 90;
                int coluDesc = 220;
                int coluQTD = 75;

                listItensOrigem.Clear();
                if (Owner.Size.Width <= 800 && Owner.Size.Height <= 600)
                {
                    listItensOrigem.AddColumn("Marc", coluMarc, HorizontalAlignment.Center);
                    listItensOrigem.AddColumn("CodBarra", "CODBARRA", coluCodBarra);
                    listItensOrigem.AddColumn("Descrição", "DESCRICAO", coluDesc);
                    listItensOrigem.AddColumn("Qtde", "QTDE", coluQTD);
                    listItensOrigem.AddColumn("", "ID", 0);
                    listItensOrigem.AddColumn("", "VLRTOTAL", 0);
                }
                else
                {
                    int largTela, largCrt;
                    largTela = 400;

                    double CtColuMarc, CtColuCodBarra, CtColuDesc, CtColuQTD;
                    // The integer arithmetic runs before the value is stored in a double, so
                    // fractions are dropped: 1500/400 gives 3, 9000/400 gives 22, 22000/400 gives
                    // 55 and 7500/400 gives 18.
                    CtColuMarc = (coluMarc * 100 / largTela);
                    CtColuCodBarra = (coluCodBarra * 100 / largTela);
                    CtColuDesc = (coluDesc * 100 / largTela);
                    CtColuQTD = (coluQTD * 100 / largTela);

                    largCrt = listItensOrigem.Size.Width; //largura do controle

                    double colunaMarc, colunaCodBarra, colunaDesc, colunaQTD;

                    // Each percentage is applied to the control's actual width and then rounded
                    // up. With the designer width of 497, Marc is 497*3/100 = 14.91 and becomes
                    // 15; CodBarra 109.34 becomes 110, Descrição 273.35 becomes 274 and Qtde 89.46
                    // becomes 90.
                    colunaMarc = (largCrt * CtColuMarc / 100);
                    colunaCodBarra = (largCrt * CtColuCodBarra / 100);
                    colunaDesc = (largCrt * CtColuDesc / 100);
                    colunaQTD = (largCrt * CtColuQTD / 100);

                    colunaMarc = Math.Ceiling(colunaMarc);
                    colunaCodBarra = Math.Ceiling(colunaCodBarra);
                    colunaDesc = Math.Ceiling(colunaDesc);
                    colunaQTD = Math.Ceiling(colunaQTD);

                    listItensOrigem.AddColumn("Marc", Draberix.Class.ConvertValue.ToInt(colunaMarc), HorizontalAlignment.Center);
                    listItensOrigem.AddColumn("CodBarra", "CODBARRA", Draberix.Class.ConvertValue.ToInt(colunaCodBarra));
                    listItensOrigem.AddColumn("Descrição", "DESCRICAO", Draberix.Class.ConvertValue.ToInt(colunaDesc));
                    listItensOrigem.AddColumn("Qtde", "QTDE", Draberix.Class.ConvertValue.ToInt(colunaQTD));
                    listItensOrigem.AddColumn("", "ID", 0);
                    listItensOrigem.AddColumn("", "VLRTOTAL", 0);
                }
                // Loads only the STATUS 1 rows of the source table, joined to CDPRODUTOS for the
                // description, so an item whose CODBARRA has no product row is left out. The
                // computed rows added below must follow this column order.
                var itensComanda = Global.dB.Dados.AsDataset(" SELECT C.CODBARRA,P.DESCRICAO,C.CODCOMANDA, C.QTDE, C.ID, C.VLRTOTAL FROM CMTCOMANDAVDA C " + 
                                                             " INNER JOIN CDPRODUTOS P ON (P.CODBARRA = C.CODBARRA)" +
                                                             " WHERE C.STATUS = 1 AND CODCOMANDA = " + Draberix.Class.ConvertValue.ToInt(this.txtMesaOrigem.Text) +
                                                             " ORDER BY P.DESCRICAO, C.QTDE, C.CODBARRA, C.ID");

                decimal vlrTotalComandaDividida = 0;
                decimal vlrsubtotalItens = 0;
                // Sums the item totals into a subtotal in which items carrying either complement
                // product bar code count as zero, so those charges do not feed their own base. For
                // example, items of 30 and 20 plus a complement of 5 give a subtotal of 50.
                for (int i = 0; i < itensComanda.Tables[0].Rows.Count; i++)
                {
                    decimal vlrTotalItem = Draberix.Class.ConvertValue.ToDecimal("VLRTOTAL", i, itensComanda);
                    vlrTotalComandaDividida += vlrTotalItem;
                    
                    string codBarraAtual = Draberix.Class.ConvertValue.ToString("CODBARRA", i, itensComanda);
                    decimal vlrSubtotalItem = codBarraAtual == Global.dB.par.Geral.CodBarraProdComplementaConsumacao || codBarraAtual == Global.dB.par.Geral.CodBarraProdComplemCouvert ? 0 : vlrTotalItem;
                    
                    vlrsubtotalItens += vlrSubtotalItem;
                }

                try
                {
                    // Builds the calculation input from the PDV settings, the source table number
                    // and that subtotal. calcularConsumacaoCouvert then fills
                    // vlrConsumacaoCalculado and vlrCouvertCalculado on this same object.
                    var v = new Draberix.Solus.Comanda.ML.mdValoresCalculo(Global.dB.par.PdvGeral.UsaConsumacao,
                                                                 Global.dB.par.PdvGeral.IncluirCouvertConsumacao,
                                                                 Draberix.Class.ConvertValue.ToInt(this.txtMesaOrigem.Text),
                                                                 vlrsubtotalItens
                                                                    );
                    Global.bsComanda.calcularConsumacaoCouvert(v);

                    // A positive consumação value becomes a row that exists only in the list. Its
                    // ID is Global.idCouvCons, so later code can tell it from stored items, and
                    // its values follow the SELECT order CODBARRA, DESCRICAO, CODCOMANDA, QTDE,
                    // ID, VLRTOTAL.
                    if (v.vlrConsumacaoCalculado > 0 && Global.paramCouvertConsumacao.produtoConsumacao != null)
                    {
                        System.Data.DataRow linha = itensComanda.Tables[0].NewRow();
                        linha.ItemArray = new object[] { Global.paramCouvertConsumacao.produtoConsumacao.CodBarra, Global.paramCouvertConsumacao.produtoConsumacao.DescricaoPDV, this.txtMesaOrigem.Text, "1,000", Global.idCouvCons, v.vlrConsumacaoCalculado };
                        itensComanda.Tables[0].Rows.InsertAt(linha, 0);
                        vlrTotalComandaDividida += v.vlrConsumacaoCalculado;
                    }

                    // This row is inserted at index 0 after the consumação row, so when both apply
                    // the couvert row is listed first and consumação second, both above the stored
                    // items.
                    if (v.vlrCouvertCalculado > 0 && Global.paramCouvertConsumacao.produtoCouvert != null)
                    {
                        System.Data.DataRow linha = itensComanda.Tables[0].NewRow();
                        linha.ItemArray = new object[] { Global.paramCouvertConsumacao.produtoCouvert.CodBarra, Global.paramCouvertConsumacao.produtoCouvert.DescricaoPDV, this.txtMesaOrigem.Text, "1,000", Global.idCouvCons, v.vlrCouvertCalculado };
                        itensComanda.Tables[0].Rows.InsertAt(linha, 0);
                        vlrTotalComandaDividida += v.vlrCouvertCalculado;
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the couvert and consumação step is logged here, and the stored
                    // items are still shown without the computed rows.
                    Global.logEvt.Save("Preenche Couvert e Consumação na transferência de mesa", ex);
                }
                listItensOrigem.AddItems(itensComanda);
            }
            catch (Exception ex)
            {
                Global.logEvt.Save("InserirItensLista", ex);
            }
        }

        /// <summary>
        /// Transfers every row marked with "x". It refuses first when either table has a
        /// CMTCOMANDAS row with STATUS 3, which the notice reports as being in billing.
        /// </summary>
        private void ItensSelecionados()
        {
            try
            {
                var comandaDestino = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE STATUS = 3 AND CODCOMANDA = " + Draberix.Class.ConvertValue.ToInt(this.txtMesaDestino.Text).ToString());
                var comandaOrigem = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE STATUS = 3 AND CODCOMANDA = " + Draberix.Class.ConvertValue.ToInt(this.txtMesaOrigem.Text).ToString());
                if (comandaDestino.Tables[0].Rows.Count > 0)
                {
                    FNC.ExibeNotificacao(Owner, "Destino em processo de Cobrança");
                }
                else
                    if (comandaOrigem.Tables[0].Rows.Count > 0)
                    {
                        FNC.ExibeNotificacao(Owner, "Origem em processo de Cobrança");
                    }
                    else
                    {
                        // The destination is set to STATUS 1 before any item is moved.
                        Global.dB.Dados.ToModify("UPDATE CMTCOMANDAS SET STATUS = 1 WHERE CODCOMANDA = " + Draberix.Class.ConvertValue.ToInt(this.txtMesaDestino.Text).ToString());
                        for (int i = 0; i < listItensOrigem.Items.Count; i++)
                        {
                            if (listItensOrigem.Items[i].Text == "x")
                            {
                                int IdItem = listItensOrigem.getField("ID", i).ToInt();
                                    // Rows with the computed ID have no stored row to move, so a
                                    // new STATUS 1 sale line is inserted for the destination, with
                                    // quantity 1 and price equal to the listed total. The bar code
                                    // picks which configured product it is; a code that matches
                                    // neither product inserts nothing.
                                    if (IdItem == Global.idCouvCons)
                                    {
                                        bsCMTCOMANDAVDA bsCVV = new bsCMTCOMANDAVDA(Global.dB.Dados, Global.dB.SqlAss);
                                        var v = listItensOrigem.getField("CODBARRA", i).ToString();
                                        var vlrTotal = listItensOrigem.getField("VLRTOTAL", i).ToDecimal();
                                        var p = (Global.paramCouvertConsumacao.produtoConsumacao != null && v == Global.paramCouvertConsumacao.produtoConsumacao.CodBarra) ? Global.paramCouvertConsumacao.produtoConsumacao :
                                                (Global.paramCouvertConsumacao.produtoCouvert != null && v == Global.paramCouvertConsumacao.produtoCouvert.CodBarra) ? Global.paramCouvertConsumacao.produtoCouvert :
                                                null;

                                        if (p != null)
                                        {
                                            bsCVV.Tab.CODCOMANDA = Draberix.Class.ConvertValue.ToInt(this.txtMesaDestino.Text);
                                            bsCVV.Tab.CODBARRA = p.CodBarra;
                                            bsCVV.Tab.STATUS = 1;
                                            bsCVV.Tab.QTDE = 1;
                                            bsCVV.Tab.DTMOVTO = FNC.verificaDataMovimento();
                                            bsCVV.Tab.PRECOVENDA = vlrTotal;
                                            bsCVV.Tab.VLRTOTAL = vlrTotal;
                                            bsCVV.Tab.NUMPESSOAS = 1;
                                            bsCVV.Save(Draberix.Sql_Assistant.enmCrud.Insert);
                                        }
                                    }
                                    else
                                    {
                                        // Stored items are moved by rewriting CODCOMANDA on the
                                        // row with that ID, still restricted to STATUS 1.
                                        var result = Global.dB.Dados.ToModify("UPDATE CMTCOMANDAVDA SET CODCOMANDA = " + Draberix.Class.ConvertValue.ToInt(this.txtMesaDestino.Text).ToString() + " WHERE STATUS = 1 AND ID = " + IdItem.ToString());
                                    }
                                    // Removing the row shifts the next one into index i, so i is
                                    // stepped back to examine it on the next pass.
                                    this.listItensOrigem.Items.RemoveAt(i);
                                    i--;
                            }
                        }

                        FNC.ExibeNotificacao(Owner, "Itens Transferidos!");
                        // When no row is left, the source table is set to STATUS 2; computed rows
                        // that were not marked still count as remaining.
                        if (this.listItensOrigem.Items.Count == 0)
                        {
                            Global.dB.Dados.ToModify("UPDATE CMTCOMANDAS SET STATUS = 2 WHERE CODCOMANDA = " + Draberix.Class.ConvertValue.ToInt(this.txtMesaOrigem.Text).ToString());
                        }
                    }
            }
            catch (Exception ex)
            {
                Global.logEvt.Save("ItensSelecionados", ex);
                return;
            }
        }

        /// <summary>
        /// Asks for the destination on the numeric keypad and always returns true. A table with
        /// linked orders, or one that Global.existeMesa rejects, leaves txtMesaDestino unchanged.
        /// </summary>
        private bool MesaDestino()
        {
            try
            {
                frmPerguntaTeclado perg = new frmPerguntaTeclado();
                perg.lblPergunta.Text = Global.tituloMesaComanda + " Destino :";
                perg.HabilitaBotaoDecimal = false;
                perg.HabilitaBotaoVezes = false;
                perg.TopMost = Global.TopMostForm;
                perg.ShowDialog(Owner);
                int _mesa = Draberix.Class.ConvertValue.ToInt(perg.Codigo);
                if (Global.bsComanda.MesaComComandasVinculadas(_mesa))
                {

                    FNC.ExibeNotificacao(Owner, "Mesa com comandas vinculadas.");
                    return true;
                }

                if (!Global.existeMesa(_mesa))
                {
                    FNC.ExibeNotificacao(Owner, Global.tituloMesaComanda + " indisponível!");
                    return true;
                }

                this.txtMesaDestino.Text = perg.Codigo;

                // The confirm button follows whichever field was set last; here that is the
                // destination.
                if (txtMesaDestino.Text == "")
                {
                    button1.Enabled = false;
                }
                else
                {
                    button1.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Global.logEvt.Save("MesaDestino", ex);
            }
            return true;
        }

        /// <summary>
        /// Asks for the source table and loads its items. It sets DialogResult to Cancel and
        /// returns false when the table has linked orders or Global.existeMesa rejects it, which
        /// makes the Shown handler skip the destination prompt. An exception is logged and the
        /// method still returns true.
        /// </summary>
        private bool MesaOrigem()
        {
            try
            {
                frmPerguntaTeclado perg = new frmPerguntaTeclado();
                perg.lblPergunta.Text = Global.tituloMesaComanda + " Origem :";
                perg.HabilitaBotaoDecimal = false;
                perg.HabilitaBotaoVezes = false;
                perg.TopMost = Global.TopMostForm;
                perg.ShowDialog(Owner);
                int _mesa = Draberix.Class.ConvertValue.ToInt(perg.Codigo);
                if (Global.bsComanda.MesaComComandasVinculadas(_mesa))
                {
                    FNC.ExibeNotificacao(Owner, "Mesa com comandas vinculadas.");
                    DialogResult = DialogResult.Cancel;
                    return false;
                }
                if (!Global.existeMesa(_mesa))
                {
                    FNC.ExibeNotificacao(Owner, Global.tituloMesaComanda + " inexistente ou não disponível!");
                    DialogResult = DialogResult.Cancel;
                    return false;
                }

                // The text is written before InserirItensLista because that query reads the table
                // number from txtMesaOrigem.
                this.txtMesaOrigem.Text = perg.Codigo;

                InserirItensLista();

                if (this.txtMesaOrigem.Text == "")
                {
                    button1.Enabled = false;
                }
                else
                {
                    button1.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Global.logEvt.Save("MesaOrigem", ex);
            }
            return true;
        }

        /// <summary>
        /// Toggles the mark on the first selected row. The mark lives in the first subitem, which
        /// is also the item's Text that confirmar and ItensSelecionados look for. With no
        /// selection, SelectedItems[0] throws and the exception is only logged.
        /// </summary>
        private void marcaDesmarca()
        {
            try
            {
                if (listItensOrigem.SelectedItems[0].SubItems[0].Text == "")
                {
                    listItensOrigem.SelectedItems[0].SubItems[0].Text = "x";
                    marc++;
                }
                else
                {
                    listItensOrigem.SelectedItems[0].SubItems[0].Text = "";
                    marc--;
                }
            }
            catch (Exception ex)
            {
                Global.logEvt.Save("marcaDesmarca", ex);
            }
        }

        /// <summary>
        /// Checks run in this order, and the first failure shows a notice and returns: destination
        /// with linked orders, either table rejected by Global.existeMesa, equal tables,
        /// destination empty or "0", then source empty or "0".
        /// </summary>
        private void confirmar()
        {
            try
            {
                int _mesa = Draberix.Class.ConvertValue.ToInt(this.txtMesaDestino.Text);
                if (Global.bsComanda.MesaComComandasVinculadas(_mesa))
                {

                    FNC.ExibeNotificacao(Owner, "Mesa de destino com comandas vinculadas.");
                    return;
                }
                if (!Global.existeMesa(_mesa) || !Global.existeMesa(Draberix.Class.ConvertValue.ToInt(this.txtMesaOrigem.Text)))
                {
                    FNC.ExibeNotificacao(Owner, Global.tituloMesaComanda + " Inexistente ou Fechada!");
                    return;
                }

                if (this.txtMesaDestino.Text == this.txtMesaOrigem.Text)
                {
                    FNC.ExibeNotificacao(this, "Destino e origem são iguais!");
                    return;
                }
                if ((this.txtMesaDestino.Text == "") && (this.txtMesaOrigem.Text == ""))
                {
                    Form.ActiveForm.Close();
                }
                else
                {
                    if ((this.txtMesaDestino.Text == "") || (this.txtMesaDestino.Text == "0"))
                    {
                        FNC.ExibeNotificacao(Owner, "Falta Preencher : Destino");
                        return;
                    }
                    else
                    {
                        if ((this.txtMesaOrigem.Text == "") || (this.txtMesaOrigem.Text == "0"))
                        {
                            FNC.ExibeNotificacao(this, "Falta Preencher : Origem");
                            return;
                        }
                        else
                        {
                            // ItensSelecionados is called for a marked row but handles every
                            // marked row itself. When it transfers, those rows are removed, so
                            // this loop finds no further marks after that call.
                            for (int i = 0; i < listItensOrigem.Items.Count; i++)//Le as linhas para verificar quais estão marcadas
                            {
                                if (listItensOrigem.Items[i].Text == "x")
                                {//pega as linhas marcadas
                                    ItensSelecionados();
                                }
                            }
                            // The notice depends on the click counter, not on the rows just
                            // scanned.
                            if (marc == 0)
                            {
                                FNC.ExibeNotificacao(Owner, "Selecione os itens a serem transferidos!");
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Global.logEvt.Save("confirmar", ex);
            }
        }

        /// <summary>
        /// Clicking a field reopens its keypad prompt, so either table can be changed after the
        /// dialog is shown.
        /// </summary>
        private void txtMesaOrigem_Click(object sender, EventArgs e)
        {
            this.MesaOrigem();
        }

        private void talsatorTextBox1_Click(object sender, EventArgs e)
        {
            this.MesaDestino();
        }

        /// <summary>
        /// Sets default column widths and fills both labels from Global.tituloMesaComanda.
        /// InserirItensLista replaces these columns once a source table is chosen.
        /// </summary>
        private void frmTranferirItens_Load(object sender, EventArgs e)
        {
            listItensOrigem.Clear();
            listItensOrigem.AddColumn("Marc", 25, HorizontalAlignment.Center);
            listItensOrigem.AddColumn("CodBarra", "CODBARRA", 90);
            listItensOrigem.AddColumn("Descrição", "DESCRICAO", 340);
            listItensOrigem.AddColumn("Qtde", "QTDE", 90);
            listItensOrigem.AddColumn("", "ID", 0);
            listItensOrigem.AddColumn("", "VLRTOTAL", 0);
            
            label1.Text = Global.tituloMesaComanda + " de Destino :";
            lblMesa.Text = Global.tituloMesaComanda + " de Origem :";
        }

        private void btnCancelarMesa_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void listItensOrigem_Click(object sender, EventArgs e)
        {
            this.marcaDesmarca();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.confirmar();
        }

        /// <summary>
        /// Runs the two prompts in order once the form is visible; a refused source table stops
        /// here without asking for the destination.
        /// </summary>
        private void frmTranferirItens_Shown(object sender, EventArgs e)
        {
            if (!MesaOrigem()) return;
            if (!MesaDestino()) return;
        }

        /// <summary>
        /// Rows whose hidden ID equals Global.idCouvCons (the computed couvert and consumação rows)
        /// are drawn in red; all other rows are drawn in black.
        /// </summary>
        private void listItensOrigem_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            int IdItem = listItensOrigem.getField("ID", e.ItemIndex).ToInt();
            e.Item.ForeColor =  IdItem == Global.idCouvCons ? Color.Red : Color.Black;
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that holds the designer components before the base form is
            // disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTranferirItens));
            this.button1 = new System.Windows.Forms.Button();
            this.btnCancelarMesa = new System.Windows.Forms.Button();
            this.txtMesaDestino = new Draberix.Controls.talsatorTextBox(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.lblMesa = new System.Windows.Forms.Label();
            this.txtMesaOrigem = new Draberix.Controls.talsatorTextBox(this.components);
            this.listItensOrigem = new Draberix.Controls.talsatorListview();
            this.SuspendLayout();
            // 
            // pnlCentral
            // 
            this.pnlCentral.Location = new System.Drawing.Point(3, 2);
            this.pnlCentral.Size = new System.Drawing.Size(519, 481);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Verdana", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(216, 416);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(143, 51);
            this.button1.TabIndex = 12;
            this.button1.Text = "Confirmar";
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnCancelarMesa
            // 
            this.btnCancelarMesa.BackColor = System.Drawing.Color.Transparent;
            this.btnCancelarMesa.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancelarMesa.BackgroundImage")));
            this.btnCancelarMesa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancelarMesa.FlatAppearance.BorderSize = 0;
            this.btnCancelarMesa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelarMesa.Font = new System.Drawing.Font("Verdana", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
            this.btnCancelarMesa.ForeColor = System.Drawing.Color.Black;
            this.btnCancelarMesa.Location = new System.Drawing.Point(365, 416);
            this.btnCancelarMesa.Name = "btnCancelarMesa";
            this.btnCancelarMesa.Size = new System.Drawing.Size(143, 51);
            this.btnCancelarMesa.TabIndex = 13;
            this.btnCancelarMesa.Text = "Sair";
            this.btnCancelarMesa.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancelarMesa.UseVisualStyleBackColor = false;
            this.btnCancelarMesa.Click += new System.EventHandler(this.btnCancelarMesa_Click);
            // 
            // txtMesaDestino
            // 
            this.txtMesaDestino.AsDateTime = new System.DateTime(2014, 6, 10, 11, 40, 45, 630);
            this.txtMesaDestino.AsDecimal = 0;
            this.txtMesaDestino.DestacaValorNegativo = false;
            this.txtMesaDestino.Font = new System.Drawing.Font("Verdana", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
            this.txtMesaDestino.Location = new System.Drawing.Point(235, 379);
            this.txtMesaDestino.Name = "txtMesaDestino";
            this.txtMesaDestino.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtMesaDestino.Size = new System.Drawing.Size(275, 31);
            this.txtMesaDestino.TabIndex = 11;
            this.txtMesaDestino.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtMesaDestino.Click += new System.EventHandler(this.talsatorTextBox1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Verdana", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
            this.label1.Location = new System.Drawing.Point(12, 379);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(203, 23);
            this.label1.TabIndex = 10;
            this.label1.Text = "Mesa de Destino :";
            // 
            // lblMesa
            // 
            this.lblMesa.AutoSize = true;
            this.lblMesa.BackColor = System.Drawing.Color.Transparent;
            this.lblMesa.Font = new System.Drawing.Font("Verdana", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
            this.lblMesa.ForeColor = System.Drawing.Color.White;
            this.lblMesa.Location = new System.Drawing.Point(13, 16);
            this.lblMesa.Name = "lblMesa";
            this.lblMesa.Size = new System.Drawing.Size(198, 23);
            this.lblMesa.TabIndex = 7;
            this.lblMesa.Text = "Mesa de Origem :";
            // 
            // txtMesaOrigem
            // 
            this.txtMesaOrigem.AsDateTime = new System.DateTime(2014, 6, 10, 11, 40, 45, 630);
            this.txtMesaOrigem.AsDecimal = 0;
            this.txtMesaOrigem.DestacaValorNegativo = false;
            this.txtMesaOrigem.Font = new System.Drawing.Font("Verdana", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
            this.txtMesaOrigem.Location = new System.Drawing.Point(217, 13);
            this.txtMesaOrigem.Name = "txtMesaOrigem";
            this.txtMesaOrigem.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtMesaOrigem.Size = new System.Drawing.Size(293, 31);
            this.txtMesaOrigem.TabIndex = 8;
            this.txtMesaOrigem.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtMesaOrigem.Click += new System.EventHandler(this.txtMesaOrigem_Click);
            // 
            // listItensOrigem
            // 
            this.listItensOrigem.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.listItensOrigem.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold);
            this.listItensOrigem.FullRowSelect = true;
            this.listItensOrigem.GridLines = true;
            this.listItensOrigem.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listItensOrigem.HideSelection = false;
            this.listItensOrigem.ItemAlternateBackColor = System.Drawing.Color.Transparent;
            this.listItensOrigem.ItemBackColor = System.Drawing.Color.Transparent;
            this.listItensOrigem.Location = new System.Drawing.Point(13, 53);
            this.listItensOrigem.Name = "listItensOrigem";
            this.listItensOrigem.OwnerDraw = true;
            this.listItensOrigem.Size = new System.Drawing.Size(497, 320);
            this.listItensOrigem.TabIndex = 9;
            this.listItensOrigem.UseCompatibleStateImageBehavior = false;
            this.listItensOrigem.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listItensOrigem_DrawItem);
            this.listItensOrigem.Click += new System.EventHandler(this.listItensOrigem_Click);
            // 
            // frmTranferirItens
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(522, 483);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnCancelarMesa);
            this.Controls.Add(this.txtMesaDestino);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblMesa);
            this.Controls.Add(this.txtMesaOrigem);
            this.Controls.Add(this.listItensOrigem);
            this.DoubleBuffered = true;
            this.Name = "frmTranferirItens";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transferencia de Itens";
            this.Load += new System.EventHandler(this.frmTranferirItens_Load);
            this.Shown += new System.EventHandler(this.frmTranferirItens_Shown);
            this.Controls.SetChildIndex(this.pnlCentral, 0);
            this.Controls.SetChildIndex(this.listItensOrigem, 0);
            this.Controls.SetChildIndex(this.txtMesaOrigem, 0);
            this.Controls.SetChildIndex(this.lblMesa, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.txtMesaDestino, 0);
            this.Controls.SetChildIndex(this.btnCancelarMesa, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
