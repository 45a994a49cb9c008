/*
 * Edits one item of a return. The user types or searches for a barcode, the product is read from
 * CDPRODUTOS (active, non-packaging rows only), a quantity with QTDE_DIGITO decimals is entered,
 * and the total is quantity times sale price. The caller supplies Item, and may fill Itens with
 * the return's existing items and produtoAlterar with the barcode being edited. PesquisarProduto
 * uses these to detect duplicates and reports through xExiste, xIndex and xAcc. Fractional
 * quantities are checked against the unit's PERMFRACIONAR flag on leaving the quantity box, on
 * Enter, and again in ToConfirm, which only then copies the fields into Item.Tab.
 */
using Draberix.Class;
using Draberix.Controls;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Forms;
using Draberix.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DevolucaoApp
{
    public class frmProducaoItem : mdlBaseEdit
    {
        /// <summary>
        /// Number of quantity decimals. It drives the format mask, txtQtde.AmountOfDecimals, and
        /// the width of the fractional-part check.
        /// </summary>
        private const int QTDE_DIGITO = 3;

        /// <summary>
        /// Items already in the return, compared by CODBARRA in PesquisarProduto; it starts empty,
        /// so without caller input no duplicate is ever found.
        /// </summary>
        public List<bsCDDEVOLUCAOITEM> Itens;
        /// <summary>
        /// Index in Itens of the duplicate found by the last lookup; it is meaningful only when
        /// xExiste is true.
        /// </summary>
        public int xIndex;
        private Button btnPesquisa;
        private Label lblQtde;
        private Label lblDescricao;
        private Label lblCodBarra;
        private talsatorTextBox txtQtde;
        private talsatorTextBox txtDescricao;
        private talsatorTextBox txtCodBarra;
        private Label label1;
        private talsatorTextBox txtTotal;
        private Label label8;
        private talsatorTextBox txtPrecoVenda;
        /// <summary>
        /// Barcode last loaded successfully. Localizar skips a new query while the box still holds
        /// it, and TextChanged resets it to empty.
        /// </summary>
        private string ultimoProduto = "";
        /// <summary>
        /// A barcode that may appear in Itens without triggering the duplicate question.
        /// </summary>
        public string produtoAlterar = "";
        /// <summary>
        /// Both flags are reset at the start of every PesquisarProduto call, so they describe only
        /// the latest lookup.
        /// </summary>
        public bool xExiste = false;
        public bool xAcc = false;
        private System.ComponentModel.IContainer components = null;

        public frmProducaoItem()
            : base()
        {
            Itens = new List<bsCDDEVOLUCAOITEM>();
            InitializeComponent();
        }

        public bsCDDEVOLUCAOITEM Item { get; set; }

        /// <summary>
        /// Assigning the barcode fires TextChanged, which zeroes the quantity, so the quantity must
        /// be set afterwards. The product lookup then fills description and price before the total
        /// is computed. Any failure, for example an unset Item, is only logged.
        /// </summary>
        private void CarregarDados()
        {
            try
            {
                txtCodBarra.Text = Item.Tab.CODBARRA;
                txtQtde.AsDecimal = Item.Tab.QTDE;
                PesquisarProduto(txtCodBarra.Text);
                CalcularVlrTotal();
            }
            catch (Exception Ex)
            {
                Global.Log.Save(Ex);
            }
        }

        /// <summary>
        /// Uses an empty Cod to open the search dialog; if that is cancelled, Cod stays empty and
        /// nothing else happens. A chosen or typed code is then looked up exactly, with the same
        /// active and non-packaging filter.
        /// </summary>
        private void PesquisarProduto(string Cod)
        {
            try
            {
                xExiste = false;
                xAcc = false;
                string sql = "Select CODBARRA, DESCRICAO, UNIDADE, PRECOVEND from CDPRODUTOS";
                if (Cod == "")
                {
                    AdvancedQuery Avanc = new AdvancedQuery(Global.Db, "TELA", "CONSULTA");
                    Avanc.Sql = sql;
                    Avanc.AditionalFilter = "INATIVO = 'N' and EMBALAGEM='N'";
                    Avanc.AddColumn("Código", "CODBARRA", 90);
                    Avanc.AddColumn("Descrição", "DESCRICAO", 360);
                    Avanc.AddColumn("Unidade", "UNIDADE", 50);
                    Avanc.AddColumn("Preço Venda", "PRECOVEND", 90, HorizontalAlignment.Right);
                    if (Avanc.Confirmed())
                    {
                        Cod = Avanc.ID.ToString();
                    }
                }
                if (Cod != "")
                {
                    DataSet xDs = new DataSet();
                    // Column values are read from the first row of this result.
                    xDs = Global.Db.AsDataset(" Select CODPROD, CODBARRA, DESCRICAO, UNIDADE, PRECOVEND from CDPRODUTOS where INATIVO='N' and EMBALAGEM='N' " +
                                              "and CODBARRA =" + Global.Dbu.QuotedStr(Cod));
                    if (xDs.Tables.Count != 0 && xDs.Tables[0].Rows.Count != 0)
                    {
                        string codBarra = ConvertValue.ToString("CODBARRA", xDs);
                        // Stops at the first item in Itens with the same barcode unless that
                        // barcode is produtoAlterar. For example, if Itens[0] holds barcode 789
                        // with QTDE 2 and 789 is typed, the user is asked; answering yes shows
                        // quantity 2 and its stored total, with xIndex 0.
                        for (int i = 0; i < Itens.Count; i++)
                        {
                            if (codBarra == Itens[i].Tab.CODBARRA)
                            {
                                if (codBarra != produtoAlterar)
                                {
                                    xExiste = true;
                                    xIndex = i;
                                    xAcc = Msg.Question("Este produto já está inserido nesta devolução. Deseja alterar sua quantidade?");
                                    if (xAcc)
                                    {
                                        // The barcode is set before the other fields, because a
                                        // text change clears description and quantity and resets
                                        // ultimoProduto.
                                        txtCodBarra.Text = Itens[i].Tab.CODBARRA;
                                        txtDescricao.Text = ConvertValue.ToString("DESCRICAO", xDs);
                                        txtPrecoVenda.AsDecimal = ConvertValue.ToDecimal("PRECOVEND", xDs);
                                        txtQtde.Text = ConvertValue.ToString(Itens[i].Tab.QTDE);
                                        txtTotal.AsDecimal = ConvertValue.ToDecimal(Itens[i].Tab.VLRTOTAL);
                                        ultimoProduto = Cod;
                                        txtQtde.Select();
                                    }
                                    else
                                    {
                                        // Declining clears the barcode; through TextChanged, this
                                        // also zeroes the quantity.
                                        txtCodBarra.Clear();
                                        txtCodBarra.Select();
                                    }
                                    break;
                                }
                            }
                        }
                        if (!xExiste)
                        {
                            // As above, the barcode is written first so that TextChanged cannot
                            // wipe the description, and ultimoProduto is set last for the same
                            // reason.
                            txtCodBarra.Text = codBarra;
                            txtDescricao.Text = ConvertValue.ToString("DESCRICAO", xDs);
                            txtPrecoVenda.AsDecimal = ConvertValue.ToDecimal("PRECOVEND", xDs);
                            ultimoProduto = Cod;
                            txtQtde.Select();
                        }
                    }
                    else
                    {
                        // No row means the product is missing, inactive, or packaging; the message
                        // lists all three because the query cannot tell them apart.
                        if (xDs.Tables[0].Rows.Count == 0)
                        {
                            Msg.Warning("Não é possível encontrar o produto devido a uma dessas opções:\n" +
                                        " - Não encontrou o produto.\n" +
                                        " - O produto é uma embalagem. \n" +
                                        " - O produto está inativo.");
                            txtCodBarra.Clear();
                            txtCodBarra.Select();
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Global.Log.Save("PesquisarProduto(), Exception:", Ex);
            }
        }

        /// <summary>
        /// Returns true when something is missing and shows one warning listing every missing
        /// field. The first missing field's label is selected, and a quantity of exactly 0 counts
        /// as missing.
        /// </summary>
        private Boolean FaltaPreencher()
        {
            string xMsg = "";
            try
            {
                if (txtCodBarra.Text == "")
                {
                    if (xMsg == "")
                    {
                        lblCodBarra.Select();
                    }
                    xMsg += " - O Codigo de Barra \n";
                }
                if (txtQtde.AsDecimal == 0)
                {
                    if (xMsg == "")
                    {
                        lblQtde.Select();
                    }
                    xMsg += " - Quantidade válida \n";
                }
                if (xMsg != "")
                {
                    Msg.Warning("Falta preencher : \n" + xMsg);
                }
            }
            catch (Exception Ex)
            {
                Global.Log.Save("FaltaPreencher(), Exception:", Ex);
            }
            return (xMsg != "");
        }

        /// <summary>
        /// Avoids querying again when the barcode has not changed since it was last loaded, and
        /// moves on to the quantity instead.
        /// </summary>
        private void Localizar()
        {
            try
            {
                if (txtCodBarra.Text != ultimoProduto)
                {
                    PesquisarProduto(txtCodBarra.Text);
                }
                else
                {
                    txtQtde.Select();
                }
            }
            catch (Exception Ex)
            {
                Global.Log.Save(Ex);
            }
        }

        /// <summary>
        /// Looks up the unit of the product in txtCodBarra. Only a PERMFRACIONAR of "N" refuses; in
        /// that case the quantity is cleared and focused, and false is returned.
        /// </summary>
        private bool PermiteFracionar(string codBarra)
        {
            bool result;
            DataSet ds = new DataSet();
            ds = Global.Db.AsDataset("SELECT P.CODBARRA, P.UNIDADE, U.PERMFRACIONAR FROM CDPRODUTOS P INNER JOIN CDUNIDADES U" +
                                     " ON P.UNIDADE = U.UNIDADE WHERE P.CODBARRA = " + Global.Dbu.QuotedStr(txtCodBarra.Text));
            string permFracionar = ConvertValue.ToString("PERMFRACIONAR", ds);
            if (permFracionar == "N")
            {
                Msg.Warning("A unidade do item selecionado não permite fracionar.");
                txtQtde.Clear();
                txtQtde.Select();
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Builds the mask "#,###0." followed by QTDE_DIGITO zeros and reformats the quantity with
        /// the current culture. For example, with a comma decimal separator, 2.5 becomes "2,500".
        /// </summary>
        private void FormataQuantidade()
        {
            string a = "#,###0.";

            for (int i = 0; i < QTDE_DIGITO; i++)
            {
                a = a + "0";
            }
            decimal qtd = txtQtde.AsDecimal;
            string b = qtd.ToString(a);
            txtQtde.Text = b;
        }

        /// <summary>
        /// In update mode, the item is loaded and the barcode and search button are locked, so only
        /// the quantity can change.
        /// </summary>
        private void frmProducaoItem_Load(object sender, EventArgs e)
        {
            txtQtde.AmountOfDecimals = QTDE_DIGITO;
            if (StatusForm == enmStatusForm.Update)
            {
                CarregarDados();
                txtCodBarra.Enabled = false;
                btnPesquisa.Enabled = false;
                txtQtde.Select();
            }
            else
            {
                txtCodBarra.Enabled = true;
                btnPesquisa.Enabled = true;
                txtCodBarra.Select();
            }
        }

        /// <summary>
        /// Formatting first guarantees that the text ends in exactly QTDE_DIGITO decimals for the
        /// check below.
        /// </summary>
        public override void ToConfirm()
        {
            FormataQuantidade();

            if (!FaltaPreencher())
            {
                string destaquePermFracionar = null;
                string qdePermFracionar = "";
                for (int i = 0; i < QTDE_DIGITO; i++)
                {
                    qdePermFracionar = qdePermFracionar + "0";
                }
                string quantidadeFormatada = txtQtde.Text;
                int comprimento = quantidadeFormatada.Length;
                if (comprimento > 1)
                {
                    // Takes the last QTDE_DIGITO characters as the fractional part. For example,
                    // "2,500" gives "500", which differs from "000", so the unit is checked, while
                    // "3,000" skips the check.
                    destaquePermFracionar = quantidadeFormatada.Substring(comprimento - QTDE_DIGITO, QTDE_DIGITO);
                }

                if (destaquePermFracionar != null && destaquePermFracionar != qdePermFracionar)
                {
                    // A refused fraction leaves the form open without writing Item.
                    if (PermiteFracionar(txtCodBarra.Text))
                    {
                        Item.Tab.CODBARRA = txtCodBarra.Text;
                        Item.Tab.DESCRICAO = txtDescricao.Text;
                        Item.Tab.QTDE = txtQtde.AsDecimal;
                        Item.Tab.PRECOVEND = txtPrecoVenda.AsDecimal;
                        // VLRTOTAL is taken from txtTotal as last computed by CalcularVlrTotal,
                        // not recomputed here.
                        Item.Tab.VLRTOTAL = txtTotal.AsDecimal;
                        base.ToConfirm();
                    }
                }
                else
                {
                    Item.Tab.CODBARRA = txtCodBarra.Text;
                    Item.Tab.DESCRICAO = txtDescricao.Text;
                    Item.Tab.QTDE = txtQtde.AsDecimal;
                    Item.Tab.PRECOVEND = txtPrecoVenda.AsDecimal;
                    Item.Tab.VLRTOTAL = txtTotal.AsDecimal;
                    base.ToConfirm();
                }
            }
        }

        private void btnPesquisa_Click(object sender, EventArgs e)
        {
            PesquisarProduto("");
            txtCodBarra.Select();
        }


        /// <summary>
        /// An empty box on leave does nothing; the search opens only through the button or Enter.
        /// </summary>
        private void txtCodBarra_Leave(object sender, EventArgs e)
        {
            if (txtCodBarra.Text != "")
            {
                Localizar();
            }
        }

        private void txtCodBarra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
            {
                if (txtCodBarra.Text != "")
                {
                    Localizar();
                }
                else
                {
                    PesquisarProduto("");
                }
            }
        }

        /// <summary>
        /// Any edit invalidates the loaded product: the description and quantity are cleared and
        /// ultimoProduto is reset, so the next Localizar queries again. Price and total are left as
        /// they are.
        /// </summary>
        private void txtCodBarra_TextChanged(object sender, EventArgs e)
        {
            txtDescricao.Clear();
            txtQtde.AsDecimal = ConvertValue.ToDecimal("0,00");
            ultimoProduto = "";
        }

        /// <summary>
        /// The result of PermiteFracionar is not needed here, because on refusal it clears the
        /// quantity itself before the total is recomputed.
        /// </summary>
        private void txtQtde_Leave(object sender, EventArgs e)
        {
            FormataQuantidade();

            string destaquePermFracionar = null;
            string qdePermFracionar = "";
            for (int i = 0; i < QTDE_DIGITO; i++)
            {
                qdePermFracionar = qdePermFracionar + "0";
            }
            string quantidadeFormatada = txtQtde.Text;
            int comprimento = quantidadeFormatada.Length;
            if (comprimento > 1)
            {
                destaquePermFracionar = quantidadeFormatada.Substring(comprimento - QTDE_DIGITO, QTDE_DIGITO);
            }

            if (destaquePermFracionar != null && destaquePermFracionar != qdePermFracionar)
            {
                PermiteFracionar(txtCodBarra.Text);
            }
            CalcularVlrTotal();
        }

        /// <summary>
        /// For example, a quantity of 2 at a price of 10 gives a total of 20.
        /// </summary>
        private void CalcularVlrTotal()
        {
            txtTotal.AsDecimal = txtQtde.AsDecimal * txtPrecoVenda.AsDecimal;
        }

        private void txtQtde_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
            {
                FormataQuantidade();

                string destaquePermFracionar = null;
                string qdePermFracionar = "";
                for (int i = 0; i < QTDE_DIGITO; i++)
                {
                    qdePermFracionar = qdePermFracionar + "0";
                }
                string quantidadeFormatada = txtQtde.Text;
                int comprimento = quantidadeFormatada.Length;
                if (comprimento > 1)
                {
                    destaquePermFracionar = quantidadeFormatada.Substring(comprimento - QTDE_DIGITO, QTDE_DIGITO);
                }

                if (destaquePermFracionar != null && destaquePermFracionar != qdePermFracionar)
                {
                    if (!PermiteFracionar(txtCodBarra.Text))
                    {
                        // Resets the quantity to zero in the same format, such as "0,000".
                        txtQtde.Text = "0," + qdePermFracionar;
                    }
                    else
                    {
                        btnConfirmar.Select();
                    }
                }
                else
                {
                    btnConfirmar.Select();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the controls on the inherited tbGeneral tab and wires the event handlers.
        /// Description, price and total are disabled, so only barcode and quantity can be typed.
        /// </summary>
        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            this.btnPesquisa = new global::System.Windows.Forms.Button();
            this.lblQtde = new global::System.Windows.Forms.Label();
            this.lblDescricao = new global::System.Windows.Forms.Label();
            this.lblCodBarra = new global::System.Windows.Forms.Label();
            this.txtQtde = new global::Draberix.Controls.talsatorTextBox(this.components);
            this.txtDescricao = new global::Draberix.Controls.talsatorTextBox(this.components);
            this.txtCodBarra = new global::Draberix.Controls.talsatorTextBox(this.components);
            this.label8 = new global::System.Windows.Forms.Label();
            this.txtPrecoVenda = new global::Draberix.Controls.talsatorTextBox(this.components);
            this.label1 = new global::System.Windows.Forms.Label();
            this.txtTotal = new global::Draberix.Controls.talsatorTextBox(this.components);
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.Controls.Add(this.label1);
            this.tbGeneral.Controls.Add(this.txtTotal);
            this.tbGeneral.Controls.Add(this.label8);
            this.tbGeneral.Controls.Add(this.txtPrecoVenda);
            this.tbGeneral.Controls.Add(this.btnPesquisa);
            this.tbGeneral.Controls.Add(this.lblQtde);
            this.tbGeneral.Controls.Add(this.lblDescricao);
            this.tbGeneral.Controls.Add(this.lblCodBarra);
            this.tbGeneral.Controls.Add(this.txtQtde);
            this.tbGeneral.Controls.Add(this.txtDescricao);
            this.tbGeneral.Controls.Add(this.txtCodBarra);
            this.tbGeneral.Size = new global::System.Drawing.Size(428, 152);
            // 
            // tcEdit
            // 
            this.tcEdit.Size = new global::System.Drawing.Size(436, 178);
            this.tcEdit.TabIndex = 0;
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new global::System.Drawing.Point(359, 191);
            this.btnCancelar.TabIndex = 2;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Location = new global::System.Drawing.Point(265, 191);
            this.btnConfirmar.TabIndex = 1;
            // 
            // btnPesquisa
            // 
            this.btnPesquisa.Image = global::DevolucaoApp.Properties.Resources.BUSCAPEQ;
            this.btnPesquisa.Location = new global::System.Drawing.Point(204, 13);
            this.btnPesquisa.Name = "btnPesquisa";
            this.btnPesquisa.Size = new global::System.Drawing.Size(28, 23);
            this.btnPesquisa.TabIndex = 2;
            this.btnPesquisa.UseVisualStyleBackColor = true;
            this.btnPesquisa.Click += new global::System.EventHandler(this.btnPesquisa_Click);
            // 
            // lblQtde
            // 
            this.lblQtde.AutoSize = true;
            this.lblQtde.Location = new global::System.Drawing.Point(9, 71);
            this.lblQtde.Name = "lblQtde";
            this.lblQtde.Size = new global::System.Drawing.Size(30, 13);
            this.lblQtde.TabIndex = 5;
            this.lblQtde.Text = "Qtde";
            // 
            // lblDescricao
            // 
            this.lblDescricao.AutoSize = true;
            this.lblDescricao.Location = new global::System.Drawing.Point(8, 45);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Size = new global::System.Drawing.Size(55, 13);
            this.lblDescricao.TabIndex = 3;
            this.lblDescricao.Text = "Descrição";
            // 
            // lblCodBarra
            // 
            this.lblCodBarra.AutoSize = true;
            this.lblCodBarra.Location = new global::System.Drawing.Point(8, 19);
            this.lblCodBarra.Name = "lblCodBarra";
            this.lblCodBarra.Size = new global::System.Drawing.Size(57, 13);
            this.lblCodBarra.TabIndex = 0;
            this.lblCodBarra.Text = "Cód. Barra";
            // 
            // txtQtde
            // 
            this.txtQtde.AsDateTime = new global::System.DateTime(0);
            this.txtQtde.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtQtde.AutoSelectNextControl = false;
            this.txtQtde.AutoTypeValue = global::Draberix.Controls.enmAutoTypeValue.Cash;
            this.txtQtde.DestacaValorNegativo = false;
            this.txtQtde.Location = new global::System.Drawing.Point(98, 68);
            this.txtQtde.MaxLength = 12;
            this.txtQtde.Name = "txtQtde";
            this.txtQtde.SelectedColor = global::System.Drawing.SystemColors.Info;
            this.txtQtde.Size = new global::System.Drawing.Size(81, 20);
            this.txtQtde.TabIndex = 6;
            this.txtQtde.Text = "0,00";
            this.txtQtde.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQtde.UnSelectedColor = global::System.Drawing.SystemColors.Window;
            this.txtQtde.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.txtQtde_KeyDown);
            this.txtQtde.Leave += new global::System.EventHandler(this.txtQtde_Leave);
            // 
            // txtDescricao
            // 
            this.txtDescricao.AsDateTime = new global::System.DateTime(0);
            this.txtDescricao.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDescricao.DestacaValorNegativo = false;
            this.txtDescricao.Enabled = false;
            this.txtDescricao.Location = new global::System.Drawing.Point(98, 42);
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.SelectedColor = global::System.Drawing.SystemColors.Info;
            this.txtDescricao.Size = new global::System.Drawing.Size(314, 20);
            this.txtDescricao.TabIndex = 4;
            this.txtDescricao.UnSelectedColor = global::System.Drawing.SystemColors.Window;
            // 
            // txtCodBarra
            // 
            this.txtCodBarra.AsDateTime = new global::System.DateTime(0);
            this.txtCodBarra.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodBarra.AutoFormat = false;
            this.txtCodBarra.AutoSelectNextControl = false;
            this.txtCodBarra.DestacaValorNegativo = false;
            this.txtCodBarra.Location = new global::System.Drawing.Point(98, 16);
            this.txtCodBarra.Name = "txtCodBarra";
            this.txtCodBarra.SelectedColor = global::System.Drawing.SystemColors.Info;
            this.txtCodBarra.Size = new global::System.Drawing.Size(100, 20);
            this.txtCodBarra.TabIndex = 1;
            this.txtCodBarra.UnSelectedColor = global::System.Drawing.SystemColors.Window;
            this.txtCodBarra.TextChanged += new global::System.EventHandler(this.txtCodBarra_TextChanged);
            this.txtCodBarra.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.txtCodBarra_KeyDown);
            this.txtCodBarra.Leave += new global::System.EventHandler(this.txtCodBarra_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new global::System.Drawing.Point(8, 97);
            this.label8.Name = "label8";
            this.label8.Size = new global::System.Drawing.Size(84, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "Preço de Venda";
            // 
            // txtPrecoVenda
            // 
            this.txtPrecoVenda.AsDateTime = new global::System.DateTime(0);
            this.txtPrecoVenda.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPrecoVenda.AutoTypeValue = global::Draberix.Controls.enmAutoTypeValue.Cash;
            this.txtPrecoVenda.BackColor = global::System.Drawing.SystemColors.Control;
            this.txtPrecoVenda.DestacaValorNegativo = false;
            this.txtPrecoVenda.Enabled = false;
            this.txtPrecoVenda.Location = new global::System.Drawing.Point(98, 94);
            this.txtPrecoVenda.Name = "txtPrecoVenda";
            this.txtPrecoVenda.SelectedColor = global::System.Drawing.SystemColors.Info;
            this.txtPrecoVenda.Size = new global::System.Drawing.Size(81, 20);
            this.txtPrecoVenda.TabIndex = 8;
            this.txtPrecoVenda.Text = "0,00";
            this.txtPrecoVenda.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPrecoVenda.UnSelectedColor = global::System.Drawing.SystemColors.Window;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new global::System.Drawing.Point(8, 123);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(31, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Total";
            // 
            // txtTotal
            // 
            this.txtTotal.AsDateTime = new global::System.DateTime(0);
            this.txtTotal.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtTotal.AutoTypeValue = global::Draberix.Controls.enmAutoTypeValue.Cash;
            this.txtTotal.BackColor = global::System.Drawing.SystemColors.Control;
            this.txtTotal.DestacaValorNegativo = false;
            this.txtTotal.Enabled = false;
            this.txtTotal.Location = new global::System.Drawing.Point(98, 120);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.SelectedColor = global::System.Drawing.SystemColors.Info;
            this.txtTotal.Size = new global::System.Drawing.Size(81, 20);
            this.txtTotal.TabIndex = 10;
            this.txtTotal.Text = "0,00";
            this.txtTotal.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTotal.UnSelectedColor = global::System.Drawing.SystemColors.Window;
            // 
            // frmProducaoItem
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(454, 220);
            this.Name = "frmProducaoItem";
            this.Text = "frmProducaoItem";
            this.Load += new global::System.EventHandler(this.frmProducaoItem_Load);
            this.tbGeneral.ResumeLayout(false);
            this.tbGeneral.PerformLayout();
            this.tcEdit.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
