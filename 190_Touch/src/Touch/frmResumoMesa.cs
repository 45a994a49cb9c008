/*
 * Shows the open items of one table or comanda, totals them, and lets the user split the total
 * among a number of people. On load, preencheResumo reads the rows with STATUS 1 for the number
 * held in lblNumMesa and joins each to its product description. It sizes the list columns to the
 * owner window and sums the item values. It then asks the comanda business object for the
 * consumação and couvert extras, adds them as red rows at the top, and fills the list and the
 * total label. The caller must set lblNumMesa.Text and an Owner before the form loads, because
 * loading reads both.
 */
#region Imports

using Draberix.Class;
using Draberix.Solus.Comanda.ML;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Touch.Classes;

#endregion

namespace Touch
{
    public class frmResumoMesa : frmDialog
    {
        #region frmResumoMesa
        /// <summary>
        /// Shared by the constructor, which attaches it to the list, and by
        /// listResumoMesa_ColumnClick, which changes its column, type and order before each sort.
        /// </summary>
        private Touch.Classes.ListViewColumnSorter lvwColumnSorter;
        private System.ComponentModel.IContainer components = null;
        public Label lblNumMesa;
        private Label lblTotal;
        private Label label4;
        private Label lblTotalPessoa;
        private Label lblNumPessoas;
        private Button btnSairResumo;
        public Label lblMesa;
        private Label lblTitulo;
        private Label label2;
        private Label label1;
        private Draberix.Controls.talsatorListview listResumoMesa;


        public frmResumoMesa()
        {
            InitializeComponent();
            // The sorter can only be attached after InitializeComponent, because listResumoMesa
            // does not exist before that call.
            lvwColumnSorter = new ListViewColumnSorter();

            listResumoMesa.ListViewItemSorter = lvwColumnSorter;

        }
        #endregion

        #region Metodos 

        /// <summary>
        /// After a yes/no prompt, moves every open item of this comanda from STATUS 1 to STATUS 3
        /// and closes the form. Any exception is logged and the form stays open.
        /// </summary>
        private void emitirLista()
        {
            try
            {
                var per = new Draberix.Controls.frmPergunta();
                var msg = new Draberix.Controls.frmMensagem();

                per.lblPergunta.Text = "Emitir Lista da Mesa?";


                per.TopMost = Global.TopMostForm;
                per.ShowDialog();

                if (per.SouN)
                {
                    // The comanda number is parsed from lblNumMesa, so this line depends on the
                    // label having been set before the form was shown.
                    Global.dB.Dados.ToModify("UPDATE CMTCOMANDAVDA SET STATUS = 3 WHERE STATUS = 1 AND CODCOMANDA = " + Draberix.Class.ConvertValue.ToInt(lblNumMesa.Text));
                    msg.lblInfo.Text = "Lista Impressa";
                    this.Close();

                }
            }
            catch (Exception ex)
            {
                Global.logEvt.Save("emitirLista", ex);
            }

        }


        /// <summary>
        /// Opens a numeric keypad with the decimal and multiply keys turned off, then divides the
        /// shown total by the number of people entered.
        /// </summary>
        private void informaNumeroPessoas()
        {
            try
            {
                var per = new Draberix.Controls.frmPerguntaTeclado();
                per.HabilitaBotaoDecimal = false;
                per.HabilitaBotaoVezes = false;
                per.TopMost = Global.TopMostForm;
                per.ShowDialog(this);
                // An empty entry or a zero clears both labels, so the division below never runs
                // with zero people.
                if (!String.IsNullOrEmpty(per.Codigo) && Draberix.Class.ConvertValue.ToInt(per.Codigo) != 0)
                {
                    lblNumPessoas.Text = per.Codigo;
                    decimal total = 0;
                    // The total is read back from the text of lblTotal, so the split is only right
                    // after preencheResumo has filled that label. For example, a total of 150,00
                    // split among 4 people gives 37,50.
                    total = Draberix.Class.ConvertValue.ToDecimal(lblTotal.Text) / Draberix.Class.ConvertValue.ToInt(lblNumPessoas.Text);
                    lblTotalPessoa.Text = total.ToString("#,##0.00");
                }
                else
                {
                    lblTotalPessoa.Text = "";
                    lblNumPessoas.Text = "";
                }

            }
            catch (Exception ex)
            {
                Global.logEvt.Save("informaNumeroPessoas", ex);
            }
        }

        #endregion

        #region preencheResumo

        /// <summary>
        /// Builds the whole summary. Items come from the database, and any consumação or couvert
        /// rows are added in memory only. Nothing is written back.
        /// </summary>
        private void preencheResumo()
        {
            try
            {

                lblTitulo.Text = "Resumo";
                lblTitulo.TextAlign = ContentAlignment.TopCenter;
                // When client photos are on, a non-empty client name replaces the "Resumo" title
                // and is left-aligned.
                if (Global.FotoCliente)
                {
                   

                    MdCliente cli =  FNC.GetCliente(Draberix.Class.ConvertValue.ToInt(lblNumMesa.Text));
                    if(!String.IsNullOrEmpty(cli.nomeCliente)) {
                        lblTitulo.Text = cli.nomeCliente;
                        lblTitulo.TextAlign = ContentAlignment.TopLeft;
                    }
                }


                lblMesa.Text = Global.tituloMesaComanda + ":";
                listResumoMesa.Items.Clear();
                // The column order QTDE, CODBARRA, DESCRICAO, VLRTOTAL, HORA, ID must match the
                // field names passed to AddColumn and the ItemArray order of the extra rows built
                // below.
                DataSet dsItem = Global.dB.Dados.AsDataset("SELECT C.QTDE, C.CODBARRA, P.DESCRICAO, C.VLRTOTAL, C.HORA, C.ID FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON(P.CODBARRA = C.CODBARRA)  WHERE C.STATUS = 1 AND CODCOMANDA =" + Draberix.Class.ConvertValue.ToInt(lblNumMesa.Text) + " ORDER BY C.ID");

                decimal totalConta = 0;

                decimal consumacao = 0;

                int sQTD = 50;
                int sCOD = 120;
                int sDESC = 140;
                int sTOTAL = 80;
                int sHORA = 90;

                // With DigitsQtde set to 3, the quantity format is "#,##0.000".
                string qtdeDecimalFormat = "#,##0." + new string('0', Global.dB.par.Geral.DigitsQtde);

                // The owner window is at most 800 by 600, so the fixed pixel widths are used as
                // they are.
                if (this.Owner.Size.Width <= 800 && (this.Owner.Size.Height <= 600))
                {
                    // The first column and the ID column both have zero width and stay hidden.
                    // listResumoMesa_DrawItem still reads ID to pick each row's colour.
                    this.listResumoMesa.AddColumn("", "", 0);
                    this.listResumoMesa.AddColumn("Qtd", "QTDE", sQTD, qtdeDecimalFormat);
                    this.listResumoMesa.AddColumn("Cód", "CODBARRA", sCOD);
                    this.listResumoMesa.AddColumn("Descrição", "DESCRICAO", sDESC);
                    this.listResumoMesa.AddColumn("Total", "VLRTOTAL", sTOTAL, "#,##0.00", HorizontalAlignment.Right);
                    this.listResumoMesa.AddColumn("Hora", "HORA", sHORA, "HH:mm:ss", HorizontalAlignment.Right);
                    this.listResumoMesa.AddColumn("", "ID", 0);
                }
                else
                {
                    int sistW = this.listResumoMesa.Size.Width;
                    double prc = 0;

                    // Each base width is scaled as a share of 480 using integer division, then
                    // applied to the real list width and rounded up. With a width of 496, Qtd gets
                    // 5000/480 = 10, and 49.6 rounds up to 50. Cód gets 25 and a width of 124.
                    prc = (sQTD * 100) / 480;
                    double wQTD = (sistW * prc) / 100;
                    wQTD = Math.Ceiling(wQTD);

                    prc = (sCOD * 100) / 480;
                    double wCOD = (sistW * prc) / 100;
                    wCOD = Math.Ceiling(wCOD);

                    prc = (sDESC * 100) / 480;
                    double wDESC = (sistW * prc) / 100;
                    wDESC = Math.Ceiling(wDESC);

                    prc = (sTOTAL * 100) / 480;
                    double wTOTAL = (sistW * prc) / 100;
                    wTOTAL = Math.Ceiling(wTOTAL);

                    prc = (sHORA * 100) / 480;
                    double wHORA = (sistW * prc) / 100;
                    wHORA = Math.Ceiling(wHORA);

                    int sOutros = ConvertValue.ToInt(wCOD + wDESC);
                    int wOutros = sistW - sOutros;

                    sDESC = sDESC + wOutros;

                    this.listResumoMesa.AddColumn("", "", 0);
                    this.listResumoMesa.AddColumn("Qtd", "QTDE", ConvertValue.ToInt(wQTD), qtdeDecimalFormat, HorizontalAlignment.Right);
                    this.listResumoMesa.AddColumn("Cód", "CODBARRA", ConvertValue.ToInt(wCOD));
                    this.listResumoMesa.AddColumn("Descrição", "DESCRICAO", ConvertValue.ToInt(wDESC));
                    this.listResumoMesa.AddColumn("Total", "VLRTOTAL", ConvertValue.ToInt(wTOTAL), "#,##0.00", HorizontalAlignment.Right);
                    this.listResumoMesa.AddColumn("Hora", "HORA", ConvertValue.ToInt(wHORA), "HH:mm:ss");
                    this.listResumoMesa.AddColumn("", "ID", 0);
                }


                // totalConta sums every item. consumacao leaves out the complementary consumação
                // and couvert products, so they do not count toward their own base.
                for (int x = 0; x < dsItem.Tables[0].Rows.Count; x++)
                {
                    decimal vlrTotalItem = ConvertValue.ToDecimal("VLRTOTAL", x, dsItem);
                    totalConta += vlrTotalItem;

                    string codBarra = ConvertValue.ToString("CODBARRA", x, dsItem);
                    decimal cobraConsumcao = codBarra == Global.dB.par.Geral.CodBarraProdComplementaConsumacao ||
                                             codBarra == Global.dB.par.Geral.CodBarraProdComplemCouvert ? decimal.Zero : vlrTotalItem;
                    consumacao += cobraConsumcao;

                }

                // An exception in this block is logged, and the list and total are still filled
                // with whatever was summed before it.
                try
                {
                    // After calcularConsumacaoCouvert runs, the calculated values and pagaCouvert
                    // are read from this same object.
                    mdValoresCalculo valoresCalc = new mdValoresCalculo(Global.dB.par.PdvGeral.UsaConsumacao,
                                                                        Global.dB.par.PdvGeral.IncluirCouvertConsumacao,
                                                                          ConvertValue.ToInt(lblNumMesa.Text), consumacao);

                    Global.bsComanda.calcularConsumacaoCouvert(valoresCalc);

                    if (valoresCalc.vlrConsumacaoCalculado > decimal.Zero && Global.paramCouvertConsumacao.produtoConsumacao != null)
                    {
                        //Inclui o produto complementar da Consumação
                        DataRow row = dsItem.Tables[0].NewRow();
                        // The quantity is 1 and HORA is null. The ID is Global.idCouvCons, which
                        // makes listResumoMesa_DrawItem paint the row red.
                        row.ItemArray = new object[] { 1, Global.paramCouvertConsumacao.produtoConsumacao.CodBarra, Global.paramCouvertConsumacao.produtoConsumacao.DescricaoPDV,
                                                       valoresCalc.vlrConsumacaoCalculado, null, Global.idCouvCons };
                        dsItem.Tables[0].Rows.InsertAt(row, 0);
                        totalConta += valoresCalc.vlrConsumacaoCalculado;
                    }

                    if (valoresCalc.vlrCouvertCalculado > decimal.Zero && Global.paramCouvertConsumacao.produtoCouvert != null && valoresCalc.pagaCouvert)
                    {
                        //Inclui o produto complementar do Couvert
                        DataRow row = dsItem.Tables[0].NewRow();
                        row.ItemArray = new object[] { 1, Global.paramCouvertConsumacao.produtoCouvert.CodBarra, Global.paramCouvertConsumacao.produtoCouvert.DescricaoPDV,
                                                   valoresCalc.vlrCouvertCalculado, null, Global.idCouvCons };
                        // The couvert row is inserted at index 0 after the consumação row. When
                        // both exist, the couvert row ends up first.
                        dsItem.Tables[0].Rows.InsertAt(row, 0);
                        totalConta += valoresCalc.vlrCouvertCalculado;
                    }
                }
                catch (Exception ex)
                {
                    Global.logEvt.Save("Preenche Couvert e Consumação na consulta de mesa", ex);
                }

                // The extra rows live only in this DataSet, so they appear in the list but never
                // reach the database.
                listResumoMesa.AddItems(dsItem);
                lblTotal.Text = totalConta.ToString("#,##0.00");
            }
            catch (Exception ex)
            {
                Global.logEvt.Save("preencheResumo", ex);
            }
        }

        #endregion
      
        /// <summary>
        /// Closes whichever form is currently active, which is not necessarily this one.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Form.ActiveForm.Close();
        }

        private void btnLista_Click(object sender, EventArgs e)
        {
            emitirLista();
        }

        /// <summary>
        /// The designer wires this handler to the Click event of lblNumPessoas.
        /// </summary>
        private void label4_Click(object sender, EventArgs e)
        {
            informaNumeroPessoas();
        }

        private void frmResumoMesa_Load(object sender, EventArgs e)
        {
            preencheResumo();
        }

        /// <summary>
        /// The list is owner-drawn. Rows whose hidden ID equals Global.idCouvCons are drawn red,
        /// and all other rows are drawn black.
        /// </summary>
        private void listResumoMesa_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            int idItem = listResumoMesa.getField("ID", e.ItemIndex).ToInt();
            if (idItem == Global.idCouvCons)
            {
                e.Item.ForeColor = Color.Red;
            }
            else
            {
                e.Item.ForeColor = Color.Black;
            }
        }

        private void listResumoMesa_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Columns whose header contains "Total" or "Qtd" are compared as decimals, and all
            // other columns as strings.
            lvwColumnSorter.ColumnType = listResumoMesa.Columns[e.Column].Text.Contains("Total") ||
                                         listResumoMesa.Columns[e.Column].Text.Contains("Qtd")
                                         ? typeof(decimal)
                                         : typeof(string);

            // Clicking the same column again reverses the sort order. Clicking a new column sorts
            // it ascending.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            listResumoMesa.Sort();
        }

        #region Designer

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Besides placing the controls, it attaches the click, load, column-click
        /// and draw handlers that drive the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmResumoMesa));
            this.lblNumMesa = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblTotalPessoa = new System.Windows.Forms.Label();
            this.lblNumPessoas = new System.Windows.Forms.Label();
            this.btnSairResumo = new System.Windows.Forms.Button();
            this.lblMesa = new System.Windows.Forms.Label();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listResumoMesa = new Draberix.Controls.talsatorListview();
            this.SuspendLayout();
            // 
            // pnlCentral
            // 
            this.pnlCentral.Location = new System.Drawing.Point(3, 1);
            this.pnlCentral.Size = new System.Drawing.Size(519, 484);
            // 
            // lblNumMesa
            // 
            this.lblNumMesa.BackColor = System.Drawing.Color.Transparent;
            this.lblNumMesa.Font = new System.Drawing.Font("Verdana", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
            this.lblNumMesa.ForeColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(128)));
            this.lblNumMesa.Location = new System.Drawing.Point(145, 11);
            this.lblNumMesa.Name = "lblNumMesa";
            this.lblNumMesa.Size = new System.Drawing.Size(84, 23);
            this.lblNumMesa.TabIndex = 14;
            this.lblNumMesa.Text = "0000";
            // 
            // lblTotal
            // 
            this.lblTotal.BackColor = System.Drawing.Color.Transparent;
            this.lblTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTotal.Enabled = false;
            this.lblTotal.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            this.lblTotal.Location = new System.Drawing.Point(15, 446);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(94, 20);
            this.lblTotal.TabIndex = 20;
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(13, 428);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 18);
            this.label4.TabIndex = 18;
            this.label4.Text = "Total R$";
            // 
            // lblTotalPessoa
            // 
            this.lblTotalPessoa.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalPessoa.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTotalPessoa.Enabled = false;
            this.lblTotalPessoa.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            this.lblTotalPessoa.Location = new System.Drawing.Point(115, 446);
            this.lblTotalPessoa.Name = "lblTotalPessoa";
            this.lblTotalPessoa.Size = new System.Drawing.Size(104, 20);
            this.lblTotalPessoa.TabIndex = 21;
            this.lblTotalPessoa.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblNumPessoas
            // 
            this.lblNumPessoas.BackColor = System.Drawing.Color.White;
            this.lblNumPessoas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblNumPessoas.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            this.lblNumPessoas.Location = new System.Drawing.Point(16, 400);
            this.lblNumPessoas.Name = "lblNumPessoas";
            this.lblNumPessoas.Size = new System.Drawing.Size(203, 20);
            this.lblNumPessoas.TabIndex = 17;
            this.lblNumPessoas.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNumPessoas.Click += new System.EventHandler(this.label4_Click);
            // 
            // btnSairResumo
            // 
            this.btnSairResumo.BackColor = System.Drawing.Color.Transparent;
            this.btnSairResumo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSairResumo.BackgroundImage")));
            this.btnSairResumo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSairResumo.FlatAppearance.BorderSize = 0;
            this.btnSairResumo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSairResumo.Font = new System.Drawing.Font("Verdana", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
            this.btnSairResumo.ForeColor = System.Drawing.Color.White;
            this.btnSairResumo.Location = new System.Drawing.Point(366, 419);
            this.btnSairResumo.Name = "btnSairResumo";
            this.btnSairResumo.Size = new System.Drawing.Size(143, 51);
            this.btnSairResumo.TabIndex = 22;
            this.btnSairResumo.Text = "Sair";
            this.btnSairResumo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSairResumo.UseVisualStyleBackColor = false;
            this.btnSairResumo.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblMesa
            // 
            this.lblMesa.BackColor = System.Drawing.Color.Transparent;
            this.lblMesa.Font = new System.Drawing.Font("Verdana", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
            this.lblMesa.ForeColor = System.Drawing.Color.White;
            this.lblMesa.Location = new System.Drawing.Point(20, 11);
            this.lblMesa.Name = "lblMesa";
            this.lblMesa.Size = new System.Drawing.Size(125, 23);
            this.lblMesa.TabIndex = 13;
            this.lblMesa.Text = "Comanda :";
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.lblTitulo.Font = new System.Drawing.Font("Verdana", 14.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
            this.lblTitulo.ForeColor = System.Drawing.Color.White;
            this.lblTitulo.Location = new System.Drawing.Point(227, 11);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(282, 23);
            this.lblTitulo.TabIndex = 12;
            this.lblTitulo.Text = "Resumo";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(115, 425);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 18);
            this.label2.TabIndex = 19;
            this.label2.Text = "R$/Pessoa";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(13, 384);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 18);
            this.label1.TabIndex = 16;
            this.label1.Text = "Número de Pessoas";
            // 
            // listResumoMesa
            // 
            this.listResumoMesa.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Bold);
            this.listResumoMesa.FullRowSelect = true;
            this.listResumoMesa.GridLines = true;
            this.listResumoMesa.HideSelection = false;
            this.listResumoMesa.ItemAlternateBackColor = System.Drawing.Color.Transparent;
            this.listResumoMesa.ItemBackColor = System.Drawing.Color.Transparent;
            this.listResumoMesa.Location = new System.Drawing.Point(14, 39);
            this.listResumoMesa.Name = "listResumoMesa";
            this.listResumoMesa.OwnerDraw = true;
            this.listResumoMesa.Size = new System.Drawing.Size(496, 343);
            this.listResumoMesa.TabIndex = 15;
            this.listResumoMesa.UseCompatibleStateImageBehavior = false;
            this.listResumoMesa.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listResumoMesa_ColumnClick);
            this.listResumoMesa.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listResumoMesa_DrawItem);
            // 
            // frmResumoMesa
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(522, 483);
            this.Controls.Add(this.lblNumMesa);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblTotalPessoa);
            this.Controls.Add(this.lblNumPessoas);
            this.Controls.Add(this.btnSairResumo);
            this.Controls.Add(this.lblMesa);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listResumoMesa);
            this.DoubleBuffered = true;
            this.Name = "frmResumoMesa";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmResumoMesa";
            this.Load += new System.EventHandler(this.frmResumoMesa_Load);
            this.Controls.SetChildIndex(this.pnlCentral, 0);
            this.Controls.SetChildIndex(this.listResumoMesa, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.lblTitulo, 0);
            this.Controls.SetChildIndex(this.lblMesa, 0);
            this.Controls.SetChildIndex(this.btnSairResumo, 0);
            this.Controls.SetChildIndex(this.lblNumPessoas, 0);
            this.Controls.SetChildIndex(this.lblTotalPessoa, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.lblTotal, 0);
            this.Controls.SetChildIndex(this.lblNumMesa, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
