/*
 * Lays out part of the product edit form: the NF and ECF rate codes, the CST and CSOSN codes, base
 * reduction, credit and fiscal group, and a "PIS / COFINS" tab. That tab holds a purchase group
 * and a sale group for each tax. Each numeric code box is wired to TextChanged, KeyDown and Leave
 * handlers. Next to each sits a search button and bordered labels placed for a code and a
 * description.
 */
using Draberix.Controls;
using Draberix.Models;
using System;
using System.Drawing;
using System.Windows.Forms;
using TextBoxDraberix = Draberix.Controls.talsatorTextBox;

namespace Draberix.Solus
{
    public partial class frmCadProdutos : mdlBaseEdit
    {
        TextBoxDraberix txtCodGrupoFiscal;
        /// <summary>
        /// Its AsDecimal of new int[] {0,0,0,262144} is zero with scale 4, since 262144 = 4
        /// &lt;&lt; 16. That matches AmountOfDecimals 4 and the "0,0000" text. The rate boxes use
        /// 131072 = 2 &lt;&lt; 16 for "0,00".
        /// </summary>
        TextBoxDraberix txtIcmsCredito;
        Label label65;
        Label label66;
        /// <summary>
        /// Docks pnlPISCOFINS, which puts the PIS box at x=9 and the COFINS box at x=358, each 343
        /// pixels wide.
        /// </summary>
        TabPage tabTribPISCOFINS;
        Panel pnlPISCOFINS;
        GroupBox groupBox3;
        GroupBox groupBox5;
        TextBoxDraberix txtCstCodPisVenda;
        Label lblCstTipoPis;
        Label lblPercPis;
        Button btnCstPesqPisVenda;
        Label lblCstDescricaoPisVenda;
        TextBoxDraberix txtPercPis;
        Label lblCstPisVenda;
        Label lblCodNaturezaReceitaPis;
        TextBoxDraberix txtIdNaturezaReceitaPis;
        Label lblDescNaturezaReceitaPis;
        Button btnNaturezaReceitaPis;
        Label lblNaturezaReceitaPis;
        GroupBox groupBox4;
        Label lblPercPisEntrada;
        Label lblCstPisCompra;
        TextBoxDraberix txtPercPisEntrada;
        Label lblCstDescricaoPisCompra;
        TextBoxDraberix txtCstCodPisCompra;
        Button btnCstPesqPisCompra;
        Label label77;
        Label lblDescBaseCalcCredPis;
        Label lblBaseCalcCredPis;
        Button btnBaseCalcCredPis;
        TextBoxDraberix txtIdBaseCalcCredPis;
        Label lblCodBaseCalcCredPis;
        Label lblCodTipoCredApurPis;
        Label lblTipoCredApurPis;
        Button btnTipoCredApurPis;
        Label lblDescTipoCredApurPis;
        TextBoxDraberix txtIdTipoCredApurPis;
        Label label61;
        Label lblPis;
        TextBoxDraberix txtPis;
        Button btnPis;
        GroupBox groupBox2;
        GroupBox groupBox7;
        Label lblNaturezaReceitaCofins;
        Button btnNaturezaReceitaCofins;
        TextBoxDraberix txtIdNaturezaReceitaCofins;
        Label lblPercCofins;
        Label lblDescnaturezaReceitaCofins;
        TextBoxDraberix txtPercCofins;
        Label lblCodNaturezaReceitaCofins;
        Label lblCstTipoCofins;
        Button btnCstPesqCofinsVenda;
        Label lblCstCofinsVenda;
        TextBoxDraberix txtCstCodCofinsVenda;
        Label lblCstDescricaoCofinsVenda;
        GroupBox groupBox6;
        Label lblPercCofinsEntrada;
        Label lblCstCofinsCompra;
        Label lblCstDescricaoCofinsCompra;
        TextBoxDraberix txtPercCofinsEntrada;
        TextBoxDraberix txtCstCodCofinsCompra;
        Button btnCstPesqCofinsCompra;
        Label label80;
        Label lblBaseCalcCredCofins;
        Button btnBaseCalcCredCofins;
        TextBoxDraberix txtIdBaseCalcCredCofins;
        Label lblTipoCredApurCofins;
        Label lblCodTipoCredApurCofins;
        Button btnTipoCredApurCofins;
        Label lblCodBaseCalcCredCofins;
        Label lblDescBaseCalcCredCofins;
        Label lblDescTipoCredApurCofins;
        TextBoxDraberix txtIdTipoCredApurCofins;
        Label label60;
        Label lblCofins;
        TextBoxDraberix txtCofins;
        Button btnCofins;

        /// <summary>
        /// Loads button images by name through the ComponentResourceManager. The natureza receita,
        /// base cálculo crédito and tipo crédito search buttons start disabled here.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCadProdutos));
            this.txtAliqProduto.DestacaValorNegativo = false;
            this.txtAliqProduto.Location = new System.Drawing.Point(63, 20);
            this.txtAliqProduto.Name = "txtAliqProduto";
            this.txtAliqProduto.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtAliqProduto.Size = new System.Drawing.Size(38, 20);
            this.txtAliqProduto.TabIndex = 1;
            this.txtAliqProduto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAliqProduto.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtAliqProduto.TextChanged += new System.EventHandler(this.txtAliqProduto_TextChanged);
            this.txtAliqProduto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAliqProduto_KeyDown);
            this.txtAliqProduto.Leave += new System.EventHandler(this.txtAliqProduto_Leave);
            // 
            // btnNf
            // 
            this.btnNf.Image = ((System.Drawing.Image)(resources.GetObject("btnNf.Image")));
            this.btnNf.Location = new System.Drawing.Point(106, 44);
            this.btnNf.Name = "btnNf";
            this.btnNf.Size = new System.Drawing.Size(26, 23);
            this.btnNf.TabIndex = 6;
            this.btnNf.UseVisualStyleBackColor = true;
            this.btnNf.Click += new System.EventHandler(this.btnNf_Click);
            // 
            // label67
            // 
            this.label67.Location = new System.Drawing.Point(14, 20);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(52, 21);
            this.label67.TabIndex = 0;
            this.label67.Text = "Produto:";
            this.label67.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEcf
            // 
            this.lblEcf.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblEcf.Location = new System.Drawing.Point(138, 79);
            this.lblEcf.Name = "lblEcf";
            this.lblEcf.Size = new System.Drawing.Size(208, 17);
            this.lblEcf.TabIndex = 11;
            // 
            // lblNf
            // 
            this.lblNf.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblNf.Location = new System.Drawing.Point(138, 51);
            this.lblNf.Name = "lblNf";
            this.lblNf.Size = new System.Drawing.Size(208, 16);
            this.lblNf.TabIndex = 7;
            // 
            // txtECF
            // 
            this.txtECF.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 680);
            this.txtECF.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtECF.AutoFormat = false;
            this.txtECF.AutoSelectNextControl = false;
            this.txtECF.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtECF.DestacaValorNegativo = false;
            this.txtECF.Location = new System.Drawing.Point(63, 75);
            this.txtECF.Name = "txtECF";
            this.txtECF.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtECF.Size = new System.Drawing.Size(38, 20);
            this.txtECF.TabIndex = 9;
            this.txtECF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtECF.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtECF.TextChanged += new System.EventHandler(this.txtECF_TextChanged);
            this.txtECF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtECF_KeyDown);
            this.txtECF.Leave += new System.EventHandler(this.txtECF_Leave);
            // 
            // txtNF
            // 
            this.txtNF.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 684);
            this.txtNF.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtNF.AutoFormat = false;
            this.txtNF.AutoSelectNextControl = false;
            this.txtNF.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtNF.DestacaValorNegativo = false;
            this.txtNF.Location = new System.Drawing.Point(63, 46);
            this.txtNF.Name = "txtNF";
            this.txtNF.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNF.Size = new System.Drawing.Size(38, 20);
            this.txtNF.TabIndex = 5;
            this.txtNF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNF.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtNF.TextChanged += new System.EventHandler(this.txtNF_TextChanged);
            this.txtNF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNF_KeyDown);
            this.txtNF.Leave += new System.EventHandler(this.txtNF_Leave);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(14, 49);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(24, 13);
            this.label32.TabIndex = 4;
            this.label32.Text = "NF:";
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(14, 76);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(31, 21);
            this.label33.TabIndex = 8;
            this.label33.Text = "ECF:";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCodCSOSN
            // 
            this.lblCodCSOSN.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodCSOSN.Location = new System.Drawing.Point(150, 82);
            this.lblCodCSOSN.Name = "lblCodCSOSN";
            this.lblCodCSOSN.Size = new System.Drawing.Size(30, 21);
            this.lblCodCSOSN.TabIndex = 8;
            this.lblCodCSOSN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnPesqCSOSN
            // 
            this.btnPesqCSOSN.Image = ((System.Drawing.Image)(resources.GetObject("btnPesqCSOSN.Image")));
            this.btnPesqCSOSN.Location = new System.Drawing.Point(91, 82);
            this.btnPesqCSOSN.Name = "btnPesqCSOSN";
            this.btnPesqCSOSN.Size = new System.Drawing.Size(26, 23);
            this.btnPesqCSOSN.TabIndex = 7;
            this.btnPesqCSOSN.UseVisualStyleBackColor = true;
            this.btnPesqCSOSN.Click += new System.EventHandler(this.btnPesqCSOSN_Click);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(17, 17);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(31, 13);
            this.label34.TabIndex = 0;
            this.label34.Text = "CST:";
            // 
            // txtCodCSOSN
            // 
            this.txtCodCSOSN.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 705);
            this.txtCodCSOSN.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtCodCSOSN.AutoFormat = false;
            this.txtCodCSOSN.AutoSelectNextControl = false;
            this.txtCodCSOSN.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtCodCSOSN.DestacaValorNegativo = false;
            this.txtCodCSOSN.Location = new System.Drawing.Point(16, 83);
            this.txtCodCSOSN.Name = "txtCodCSOSN";
            this.txtCodCSOSN.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodCSOSN.Size = new System.Drawing.Size(68, 20);
            this.txtCodCSOSN.TabIndex = 6;
            this.txtCodCSOSN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCodCSOSN.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCodCSOSN.TextChanged += new System.EventHandler(this.txtCodCSOSN_TextChanged);
            this.txtCodCSOSN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodCSOSN_KeyDown);
            this.txtCodCSOSN.Leave += new System.EventHandler(this.txtCodCSOSN_Leave);
            // 
            // txtReducao
            // 
            this.txtReducao.AmountOfDecimals = 4;
            this.txtReducao.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 710);
            this.txtReducao.AsDecimal = new decimal(new int[] { 0, 0, 0, 262144 });
            this.txtReducao.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.InsertFormatValue2Decimals;
            this.txtReducao.DestacaValorNegativo = false;
            this.txtReducao.ForeColor = System.Drawing.Color.Black;
            this.txtReducao.Location = new System.Drawing.Point(487, 118);
            this.txtReducao.Name = "txtReducao";
            this.txtReducao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtReducao.Size = new System.Drawing.Size(83, 20);
            this.txtReducao.TabIndex = 11;
            this.txtReducao.Text = "0,0000";
            this.txtReducao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtReducao.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblDescCSOSN
            // 
            this.lblDescCSOSN.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescCSOSN.Location = new System.Drawing.Point(186, 82);
            this.lblDescCSOSN.Name = "lblDescCSOSN";
            this.lblDescCSOSN.Size = new System.Drawing.Size(407, 21);
            this.lblDescCSOSN.TabIndex = 9;
            this.lblDescCSOSN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(389, 121);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(71, 13);
            this.label35.TabIndex = 10;
            this.label35.Text = "Redução BC:";
            // 
            // lblTrib
            // 
            this.lblTrib.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTrib.Location = new System.Drawing.Point(150, 32);
            this.lblTrib.Name = "lblTrib";
            this.lblTrib.Size = new System.Drawing.Size(30, 21);
            this.lblTrib.TabIndex = 3;
            this.lblTrib.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTributacao
            // 
            this.lblTributacao.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTributacao.Location = new System.Drawing.Point(186, 32);
            this.lblTributacao.Name = "lblTributacao";
            this.lblTributacao.Size = new System.Drawing.Size(408, 21);
            this.lblTributacao.TabIndex = 4;
            this.lblTributacao.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTributacao
            // 
            this.txtTributacao.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 724);
            this.txtTributacao.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtTributacao.AutoFormat = false;
            this.txtTributacao.AutoSelectNextControl = false;
            this.txtTributacao.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtTributacao.DestacaValorNegativo = false;
            this.txtTributacao.Location = new System.Drawing.Point(16, 33);
            this.txtTributacao.Name = "txtTributacao";
            this.txtTributacao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtTributacao.Size = new System.Drawing.Size(68, 20);
            this.txtTributacao.TabIndex = 1;
            this.txtTributacao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTributacao.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtTributacao.TextChanged += new System.EventHandler(this.txtTributacao_TextChanged);
            this.txtTributacao.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTributacao_KeyDown);
            this.txtTributacao.Leave += new System.EventHandler(this.txtTributacao_Leave);
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(389, 183);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(94, 13);
            this.label65.TabIndex = 23;
            this.label65.Text = "Cód. Grupo Fiscal:";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(389, 152);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(43, 13);
            this.label66.TabIndex = 19;
            this.label66.Text = "Crédito:";
            // 
            // txtCodGrupoFiscal
            // 
            this.txtCodGrupoFiscal.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 754);
            this.txtCodGrupoFiscal.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtCodGrupoFiscal.DestacaValorNegativo = false;
            this.txtCodGrupoFiscal.Location = new System.Drawing.Point(487, 180);
            this.txtCodGrupoFiscal.MaxLength = 20;
            this.txtCodGrupoFiscal.Name = "txtCodGrupoFiscal";
            this.txtCodGrupoFiscal.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodGrupoFiscal.Size = new System.Drawing.Size(83, 20);
            this.txtCodGrupoFiscal.TabIndex = 24;
            this.txtCodGrupoFiscal.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // btnTributacao
            // 
            this.btnTributacao.Image = ((System.Drawing.Image)(resources.GetObject("btnTributacao.Image")));
            this.btnTributacao.Location = new System.Drawing.Point(91, 32);
            this.btnTributacao.Name = "btnTributacao";
            this.btnTributacao.Size = new System.Drawing.Size(26, 23);
            this.btnTributacao.TabIndex = 2;
            this.btnTributacao.UseVisualStyleBackColor = true;
            this.btnTributacao.Click += new System.EventHandler(this.btnTributacao_Click);
            // 
            // txtIcmsCredito
            // 
            this.txtIcmsCredito.AmountOfDecimals = 4;
            this.txtIcmsCredito.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 760);
            this.txtIcmsCredito.AsDecimal = new decimal(new int[] { 0, 0, 0, 262144 });
            this.txtIcmsCredito.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.InsertFormatValue2Decimals;
            this.txtIcmsCredito.DestacaValorNegativo = false;
            this.txtIcmsCredito.ForeColor = System.Drawing.Color.Black;
            this.txtIcmsCredito.Location = new System.Drawing.Point(487, 149);
            this.txtIcmsCredito.MaxLength = 20;
            this.txtIcmsCredito.Name = "txtIcmsCredito";
            this.txtIcmsCredito.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIcmsCredito.Size = new System.Drawing.Size(83, 20);
            this.txtIcmsCredito.TabIndex = 22;
            this.txtIcmsCredito.Text = "0,0000";
            this.txtIcmsCredito.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIcmsCredito.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // tabTribPISCOFINS
            // 
            this.tabTribPISCOFINS.Controls.Add(this.pnlPISCOFINS);
            this.tabTribPISCOFINS.Location = new System.Drawing.Point(4, 22);
            this.tabTribPISCOFINS.Name = "tabTribPISCOFINS";
            this.tabTribPISCOFINS.Padding = new System.Windows.Forms.Padding(3);
            this.tabTribPISCOFINS.Size = new System.Drawing.Size(713, 403);
            this.tabTribPISCOFINS.TabIndex = 3;
            this.tabTribPISCOFINS.Text = "PIS / COFINS";
            this.tabTribPISCOFINS.UseVisualStyleBackColor = true;
            // 
            // pnlPISCOFINS
            // 
            this.pnlPISCOFINS.BackColor = System.Drawing.Color.Transparent;
            this.pnlPISCOFINS.Controls.Add(this.groupBox3);
            this.pnlPISCOFINS.Controls.Add(this.groupBox2);
            this.pnlPISCOFINS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPISCOFINS.Location = new System.Drawing.Point(3, 3);
            this.pnlPISCOFINS.Name = "pnlPISCOFINS";
            this.pnlPISCOFINS.Size = new System.Drawing.Size(707, 397);
            this.pnlPISCOFINS.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.groupBox5);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.label61);
            this.groupBox3.Controls.Add(this.lblPis);
            this.groupBox3.Controls.Add(this.txtPis);
            this.groupBox3.Controls.Add(this.btnPis);
            this.groupBox3.Location = new System.Drawing.Point(9, 9);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(343, 380);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "PIS";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtCstCodPisVenda);
            this.groupBox5.Controls.Add(this.lblCstTipoPis);
            this.groupBox5.Controls.Add(this.lblPercPis);
            this.groupBox5.Controls.Add(this.btnCstPesqPisVenda);
            this.groupBox5.Controls.Add(this.lblCstDescricaoPisVenda);
            this.groupBox5.Controls.Add(this.txtPercPis);
            this.groupBox5.Controls.Add(this.lblCstPisVenda);
            this.groupBox5.Controls.Add(this.lblCodNaturezaReceitaPis);
            this.groupBox5.Controls.Add(this.txtIdNaturezaReceitaPis);
            this.groupBox5.Controls.Add(this.lblDescNaturezaReceitaPis);
            this.groupBox5.Controls.Add(this.btnNaturezaReceitaPis);
            this.groupBox5.Controls.Add(this.lblNaturezaReceitaPis);
            this.groupBox5.Location = new System.Drawing.Point(6, 249);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(331, 125);
            this.groupBox5.TabIndex = 5;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Operações de Venda";
            // 
            // txtCstCodPisVenda
            // 
            this.txtCstCodPisVenda.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 768);
            this.txtCstCodPisVenda.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtCstCodPisVenda.AutoFormat = false;
            this.txtCstCodPisVenda.AutoSelectNextControl = false;
            this.txtCstCodPisVenda.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtCstCodPisVenda.DestacaValorNegativo = false;
            this.txtCstCodPisVenda.Location = new System.Drawing.Point(64, 18);
            this.txtCstCodPisVenda.Name = "txtCstCodPisVenda";
            this.txtCstCodPisVenda.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCstCodPisVenda.Size = new System.Drawing.Size(39, 20);
            this.txtCstCodPisVenda.TabIndex = 1;
            this.txtCstCodPisVenda.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCstCodPisVenda.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCstCodPisVenda.TextChanged += new System.EventHandler(this.txtCstCodPisVenda_TextChanged);
            this.txtCstCodPisVenda.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCstCodPisVenda_KeyDown);
            this.txtCstCodPisVenda.Leave += new System.EventHandler(this.txtCstCodPisVenda_Leave);
            // 
            // lblCstTipoPis
            // 
            this.lblCstTipoPis.AutoSize = true;
            this.lblCstTipoPis.Location = new System.Drawing.Point(9, 28);
            this.lblCstTipoPis.Name = "lblCstTipoPis";
            this.lblCstTipoPis.Size = new System.Drawing.Size(31, 13);
            this.lblCstTipoPis.TabIndex = 0;
            this.lblCstTipoPis.Text = "CST:";
            // 
            // lblPercPis
            // 
            this.lblPercPis.AutoSize = true;
            this.lblPercPis.Location = new System.Drawing.Point(181, 21);
            this.lblPercPis.Name = "lblPercPis";
            this.lblPercPis.Size = new System.Drawing.Size(67, 13);
            this.lblPercPis.TabIndex = 5;
            this.lblPercPis.Text = "Alíquota (%):";
            // 
            // btnCstPesqPisVenda
            // 
            this.btnCstPesqPisVenda.Image = ((System.Drawing.Image)(resources.GetObject("btnCstPesqPisVenda.Image")));
            this.btnCstPesqPisVenda.Location = new System.Drawing.Point(106, 15);
            this.btnCstPesqPisVenda.Name = "btnCstPesqPisVenda";
            this.btnCstPesqPisVenda.Size = new System.Drawing.Size(26, 23);
            this.btnCstPesqPisVenda.TabIndex = 2;
            this.btnCstPesqPisVenda.UseVisualStyleBackColor = true;
            this.btnCstPesqPisVenda.Click += new System.EventHandler(this.btnCstPesqPisVenda_Click);
            // 
            // lblCstDescricaoPisVenda
            // 
            this.lblCstDescricaoPisVenda.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCstDescricaoPisVenda.Location = new System.Drawing.Point(64, 43);
            this.lblCstDescricaoPisVenda.Name = "lblCstDescricaoPisVenda";
            this.lblCstDescricaoPisVenda.Size = new System.Drawing.Size(261, 18);
            this.lblCstDescricaoPisVenda.TabIndex = 3;
            // 
            // txtPercPis
            // 
            this.txtPercPis.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 780);
            this.txtPercPis.AsDecimal = new decimal(new int[] { 0, 0, 0, 131072 });
            this.txtPercPis.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.InsertFormatValue2Decimals;
            this.txtPercPis.DestacaValorNegativo = false;
            this.txtPercPis.Location = new System.Drawing.Point(254, 17);
            this.txtPercPis.Name = "txtPercPis";
            this.txtPercPis.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtPercPis.Size = new System.Drawing.Size(71, 20);
            this.txtPercPis.TabIndex = 6;
            this.txtPercPis.Text = "0,00";
            this.txtPercPis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPercPis.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblCstPisVenda
            // 
            this.lblCstPisVenda.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCstPisVenda.Location = new System.Drawing.Point(136, 20);
            this.lblCstPisVenda.Name = "lblCstPisVenda";
            this.lblCstPisVenda.Size = new System.Drawing.Size(31, 18);
            this.lblCstPisVenda.TabIndex = 4;
            this.lblCstPisVenda.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCodNaturezaReceitaPis
            // 
            this.lblCodNaturezaReceitaPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodNaturezaReceitaPis.Location = new System.Drawing.Point(136, 75);
            this.lblCodNaturezaReceitaPis.Name = "lblCodNaturezaReceitaPis";
            this.lblCodNaturezaReceitaPis.Size = new System.Drawing.Size(31, 18);
            this.lblCodNaturezaReceitaPis.TabIndex = 10;
            this.lblCodNaturezaReceitaPis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtIdNaturezaReceitaPis
            // 
            this.txtIdNaturezaReceitaPis.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 798);
            this.txtIdNaturezaReceitaPis.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtIdNaturezaReceitaPis.AutoFormat = false;
            this.txtIdNaturezaReceitaPis.AutoSelectNextControl = false;
            this.txtIdNaturezaReceitaPis.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtIdNaturezaReceitaPis.DestacaValorNegativo = false;
            this.txtIdNaturezaReceitaPis.Location = new System.Drawing.Point(64, 73);
            this.txtIdNaturezaReceitaPis.Name = "txtIdNaturezaReceitaPis";
            this.txtIdNaturezaReceitaPis.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIdNaturezaReceitaPis.Size = new System.Drawing.Size(39, 20);
            this.txtIdNaturezaReceitaPis.TabIndex = 8;
            this.txtIdNaturezaReceitaPis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdNaturezaReceitaPis.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIdNaturezaReceitaPis.TextChanged += new System.EventHandler(this.txtIdNaturezaReceitaPis_TextChanged);
            this.txtIdNaturezaReceitaPis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdNaturezaReceitaPis_KeyDown);
            this.txtIdNaturezaReceitaPis.Leave += new System.EventHandler(this.txtIdNaturezaReceitaPis_Leave);
            // 
            // lblDescNaturezaReceitaPis
            // 
            this.lblDescNaturezaReceitaPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescNaturezaReceitaPis.Location = new System.Drawing.Point(64, 98);
            this.lblDescNaturezaReceitaPis.Name = "lblDescNaturezaReceitaPis";
            this.lblDescNaturezaReceitaPis.Size = new System.Drawing.Size(261, 18);
            this.lblDescNaturezaReceitaPis.TabIndex = 11;
            // 
            // btnNaturezaReceitaPis
            // 
            this.btnNaturezaReceitaPis.Enabled = false;
            this.btnNaturezaReceitaPis.Image = ((System.Drawing.Image)(resources.GetObject("btnNaturezaReceitaPis.Image")));
            this.btnNaturezaReceitaPis.Location = new System.Drawing.Point(106, 70);
            this.btnNaturezaReceitaPis.Name = "btnNaturezaReceitaPis";
            this.btnNaturezaReceitaPis.Size = new System.Drawing.Size(26, 23);
            this.btnNaturezaReceitaPis.TabIndex = 9;
            this.btnNaturezaReceitaPis.UseVisualStyleBackColor = true;
            this.btnNaturezaReceitaPis.Click += new System.EventHandler(this.btnNaturezaReceitaPis_Click);
            // 
            // lblNaturezaReceitaPis
            // 
            this.lblNaturezaReceitaPis.Location = new System.Drawing.Point(9, 75);
            this.lblNaturezaReceitaPis.Name = "lblNaturezaReceitaPis";
            this.lblNaturezaReceitaPis.Size = new System.Drawing.Size(51, 34);
            this.lblNaturezaReceitaPis.TabIndex = 7;
            this.lblNaturezaReceitaPis.Text = "Natureza Receita:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lblPercPisEntrada);
            this.groupBox4.Controls.Add(this.lblCstPisCompra);
            this.groupBox4.Controls.Add(this.txtPercPisEntrada);
            this.groupBox4.Controls.Add(this.lblCstDescricaoPisCompra);
            this.groupBox4.Controls.Add(this.txtCstCodPisCompra);
            this.groupBox4.Controls.Add(this.btnCstPesqPisCompra);
            this.groupBox4.Controls.Add(this.label77);
            this.groupBox4.Controls.Add(this.lblDescBaseCalcCredPis);
            this.groupBox4.Controls.Add(this.lblBaseCalcCredPis);
            this.groupBox4.Controls.Add(this.btnBaseCalcCredPis);
            this.groupBox4.Controls.Add(this.txtIdBaseCalcCredPis);
            this.groupBox4.Controls.Add(this.lblCodBaseCalcCredPis);
            this.groupBox4.Controls.Add(this.lblCodTipoCredApurPis);
            this.groupBox4.Controls.Add(this.lblTipoCredApurPis);
            this.groupBox4.Controls.Add(this.btnTipoCredApurPis);
            this.groupBox4.Controls.Add(this.lblDescTipoCredApurPis);
            this.groupBox4.Controls.Add(this.txtIdTipoCredApurPis);
            this.groupBox4.Location = new System.Drawing.Point(6, 68);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(331, 169);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Operações de Compra";
            // 
            // lblPercPisEntrada
            // 
            this.lblPercPisEntrada.AutoSize = true;
            this.lblPercPisEntrada.Location = new System.Drawing.Point(181, 23);
            this.lblPercPisEntrada.Name = "lblPercPisEntrada";
            this.lblPercPisEntrada.Size = new System.Drawing.Size(67, 13);
            this.lblPercPisEntrada.TabIndex = 5;
            this.lblPercPisEntrada.Text = "Alíquota (%):";
            // 
            // lblCstPisCompra
            // 
            this.lblCstPisCompra.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCstPisCompra.Location = new System.Drawing.Point(136, 21);
            this.lblCstPisCompra.Name = "lblCstPisCompra";
            this.lblCstPisCompra.Size = new System.Drawing.Size(31, 18);
            this.lblCstPisCompra.TabIndex = 2;
            this.lblCstPisCompra.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPercPisEntrada
            // 
            this.txtPercPisEntrada.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 827);
            this.txtPercPisEntrada.AsDecimal = new decimal(new int[] { 0, 0, 0, 131072 });
            this.txtPercPisEntrada.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.InsertFormatValue2Decimals;
            this.txtPercPisEntrada.DestacaValorNegativo = false;
            this.txtPercPisEntrada.Location = new System.Drawing.Point(254, 20);
            this.txtPercPisEntrada.Name = "txtPercPisEntrada";
            this.txtPercPisEntrada.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtPercPisEntrada.Size = new System.Drawing.Size(71, 20);
            this.txtPercPisEntrada.TabIndex = 6;
            this.txtPercPisEntrada.Text = "0,00";
            this.txtPercPisEntrada.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPercPisEntrada.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblCstDescricaoPisCompra
            // 
            this.lblCstDescricaoPisCompra.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCstDescricaoPisCompra.Location = new System.Drawing.Point(64, 44);
            this.lblCstDescricaoPisCompra.Name = "lblCstDescricaoPisCompra";
            this.lblCstDescricaoPisCompra.Size = new System.Drawing.Size(261, 18);
            this.lblCstDescricaoPisCompra.TabIndex = 7;
            // 
            // txtCstCodPisCompra
            // 
            this.txtCstCodPisCompra.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 836);
            this.txtCstCodPisCompra.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtCstCodPisCompra.AutoFormat = false;
            this.txtCstCodPisCompra.AutoSelectNextControl = false;
            this.txtCstCodPisCompra.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtCstCodPisCompra.DestacaValorNegativo = false;
            this.txtCstCodPisCompra.Location = new System.Drawing.Point(64, 19);
            this.txtCstCodPisCompra.Name = "txtCstCodPisCompra";
            this.txtCstCodPisCompra.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCstCodPisCompra.Size = new System.Drawing.Size(39, 20);
            this.txtCstCodPisCompra.TabIndex = 3;
            this.txtCstCodPisCompra.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCstCodPisCompra.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCstCodPisCompra.TextChanged += new System.EventHandler(this.txtCstCodPisCompra_TextChanged);
            this.txtCstCodPisCompra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCstCodPisCompra_KeyDown);
            this.txtCstCodPisCompra.Leave += new System.EventHandler(this.txtCstCodPisCompra_Leave);
            // 
            // btnCstPesqPisCompra
            // 
            this.btnCstPesqPisCompra.Image = ((System.Drawing.Image)(resources.GetObject("btnCstPesqPisCompra.Image")));
            this.btnCstPesqPisCompra.Location = new System.Drawing.Point(106, 16);
            this.btnCstPesqPisCompra.Name = "btnCstPesqPisCompra";
            this.btnCstPesqPisCompra.Size = new System.Drawing.Size(26, 23);
            this.btnCstPesqPisCompra.TabIndex = 4;
            this.btnCstPesqPisCompra.UseVisualStyleBackColor = true;
            this.btnCstPesqPisCompra.Click += new System.EventHandler(this.btnCstPesqPisCompra_Click);
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(9, 27);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(31, 13);
            this.label77.TabIndex = 0;
            this.label77.Text = "CST:";
            // 
            // lblDescBaseCalcCredPis
            // 
            this.lblDescBaseCalcCredPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescBaseCalcCredPis.Location = new System.Drawing.Point(64, 94);
            this.lblDescBaseCalcCredPis.Name = "lblDescBaseCalcCredPis";
            this.lblDescBaseCalcCredPis.Size = new System.Drawing.Size(261, 18);
            this.lblDescBaseCalcCredPis.TabIndex = 12;
            // 
            // lblBaseCalcCredPis
            // 
            this.lblBaseCalcCredPis.Location = new System.Drawing.Point(9, 72);
            this.lblBaseCalcCredPis.Name = "lblBaseCalcCredPis";
            this.lblBaseCalcCredPis.Size = new System.Drawing.Size(49, 39);
            this.lblBaseCalcCredPis.TabIndex = 8;
            this.lblBaseCalcCredPis.Text = "Base Cálculo Crédito:";
            // 
            // btnBaseCalcCredPis
            // 
            this.btnBaseCalcCredPis.Enabled = false;
            this.btnBaseCalcCredPis.Image = ((System.Drawing.Image)(resources.GetObject("btnBaseCalcCredPis.Image")));
            this.btnBaseCalcCredPis.Location = new System.Drawing.Point(106, 66);
            this.btnBaseCalcCredPis.Name = "btnBaseCalcCredPis";
            this.btnBaseCalcCredPis.Size = new System.Drawing.Size(26, 23);
            this.btnBaseCalcCredPis.TabIndex = 10;
            this.btnBaseCalcCredPis.UseVisualStyleBackColor = true;
            this.btnBaseCalcCredPis.Click += new System.EventHandler(this.btnBaseCalcCredPis_Click);
            // 
            // txtIdBaseCalcCredPis
            // 
            this.txtIdBaseCalcCredPis.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 867);
            this.txtIdBaseCalcCredPis.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtIdBaseCalcCredPis.AutoFormat = false;
            this.txtIdBaseCalcCredPis.AutoSelectNextControl = false;
            this.txtIdBaseCalcCredPis.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtIdBaseCalcCredPis.DestacaValorNegativo = false;
            this.txtIdBaseCalcCredPis.Location = new System.Drawing.Point(64, 69);
            this.txtIdBaseCalcCredPis.Name = "txtIdBaseCalcCredPis";
            this.txtIdBaseCalcCredPis.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIdBaseCalcCredPis.Size = new System.Drawing.Size(39, 20);
            this.txtIdBaseCalcCredPis.TabIndex = 9;
            this.txtIdBaseCalcCredPis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdBaseCalcCredPis.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIdBaseCalcCredPis.TextChanged += new System.EventHandler(this.txtIdBaseCalcCredPis_TextChanged);
            this.txtIdBaseCalcCredPis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdBaseCalcCredPis_KeyDown);
            this.txtIdBaseCalcCredPis.Leave += new System.EventHandler(this.txtIdBaseCalcCredPis_Leave);
            // 
            // lblCodBaseCalcCredPis
            // 
            this.lblCodBaseCalcCredPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodBaseCalcCredPis.Location = new System.Drawing.Point(136, 71);
            this.lblCodBaseCalcCredPis.Name = "lblCodBaseCalcCredPis";
            this.lblCodBaseCalcCredPis.Size = new System.Drawing.Size(31, 18);
            this.lblCodBaseCalcCredPis.TabIndex = 11;
            this.lblCodBaseCalcCredPis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCodTipoCredApurPis
            // 
            this.lblCodTipoCredApurPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodTipoCredApurPis.Location = new System.Drawing.Point(136, 121);
            this.lblCodTipoCredApurPis.Name = "lblCodTipoCredApurPis";
            this.lblCodTipoCredApurPis.Size = new System.Drawing.Size(31, 18);
            this.lblCodTipoCredApurPis.TabIndex = 16;
            this.lblCodTipoCredApurPis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTipoCredApurPis
            // 
            this.lblTipoCredApurPis.Location = new System.Drawing.Point(9, 126);
            this.lblTipoCredApurPis.Name = "lblTipoCredApurPis";
            this.lblTipoCredApurPis.Size = new System.Drawing.Size(47, 31);
            this.lblTipoCredApurPis.TabIndex = 13;
            this.lblTipoCredApurPis.Text = "Tipo Crédito:";
            // 
            // btnTipoCredApurPis
            // 
            this.btnTipoCredApurPis.Enabled = false;
            this.btnTipoCredApurPis.Image = ((System.Drawing.Image)(resources.GetObject("btnTipoCredApurPis.Image")));
            this.btnTipoCredApurPis.Location = new System.Drawing.Point(106, 116);
            this.btnTipoCredApurPis.Name = "btnTipoCredApurPis";
            this.btnTipoCredApurPis.Size = new System.Drawing.Size(26, 23);
            this.btnTipoCredApurPis.TabIndex = 15;
            this.btnTipoCredApurPis.UseVisualStyleBackColor = true;
            this.btnTipoCredApurPis.Click += new System.EventHandler(this.btnTipoCredApurPis_Click);
            // 
            // lblDescTipoCredApurPis
            // 
            this.lblDescTipoCredApurPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescTipoCredApurPis.Location = new System.Drawing.Point(64, 142);
            this.lblDescTipoCredApurPis.Name = "lblDescTipoCredApurPis";
            this.lblDescTipoCredApurPis.Size = new System.Drawing.Size(261, 18);
            this.lblDescTipoCredApurPis.TabIndex = 0;
            // 
            // txtIdTipoCredApurPis
            // 
            this.txtIdTipoCredApurPis.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 888);
            this.txtIdTipoCredApurPis.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtIdTipoCredApurPis.AutoFormat = false;
            this.txtIdTipoCredApurPis.AutoSelectNextControl = false;
            this.txtIdTipoCredApurPis.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtIdTipoCredApurPis.DestacaValorNegativo = false;
            this.txtIdTipoCredApurPis.Location = new System.Drawing.Point(64, 119);
            this.txtIdTipoCredApurPis.Name = "txtIdTipoCredApurPis";
            this.txtIdTipoCredApurPis.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIdTipoCredApurPis.Size = new System.Drawing.Size(39, 20);
            this.txtIdTipoCredApurPis.TabIndex = 14;
            this.txtIdTipoCredApurPis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdTipoCredApurPis.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIdTipoCredApurPis.TextChanged += new System.EventHandler(this.txtIdTipoCredApurPis_TextChanged);
            this.txtIdTipoCredApurPis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdTipoCredApurPis_KeyDown);
            this.txtIdTipoCredApurPis.Leave += new System.EventHandler(this.txtIdTipoCredApurPis_Leave);
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(15, 24);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(31, 13);
            this.label61.TabIndex = 0;
            this.label61.Text = "Tipo:";
            // 
            // lblPis
            // 
            this.lblPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPis.Location = new System.Drawing.Point(70, 40);
            this.lblPis.Name = "lblPis";
            this.lblPis.Size = new System.Drawing.Size(261, 18);
            this.lblPis.TabIndex = 3;
            // 
            // txtPis
            // 
            this.txtPis.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 899);
            this.txtPis.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtPis.AutoFormat = false;
            this.txtPis.AutoSelectNextControl = false;
            this.txtPis.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtPis.DestacaValorNegativo = false;
            this.txtPis.Location = new System.Drawing.Point(70, 17);
            this.txtPis.Name = "txtPis";
            this.txtPis.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtPis.Size = new System.Drawing.Size(39, 20);
            this.txtPis.TabIndex = 1;
            this.txtPis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPis.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtPis.TextChanged += new System.EventHandler(this.txtPis_TextChanged);
            this.txtPis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPis_KeyDown);
            this.txtPis.Leave += new System.EventHandler(this.txtPis_Leave);
            // 
            // btnPis
            // 
            this.btnPis.Image = ((System.Drawing.Image)(resources.GetObject("btnPis.Image")));
            this.btnPis.Location = new System.Drawing.Point(112, 14);
            this.btnPis.Name = "btnPis";
            this.btnPis.Size = new System.Drawing.Size(26, 23);
            this.btnPis.TabIndex = 2;
            this.btnPis.UseVisualStyleBackColor = true;
            this.btnPis.Click += new System.EventHandler(this.btnPis_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox7);
            this.groupBox2.Controls.Add(this.groupBox6);
            this.groupBox2.Controls.Add(this.label60);
            this.groupBox2.Controls.Add(this.lblCofins);
            this.groupBox2.Controls.Add(this.txtCofins);
            this.groupBox2.Controls.Add(this.btnCofins);
            this.groupBox2.Location = new System.Drawing.Point(358, 9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(343, 380);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "COFINS";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.lblNaturezaReceitaCofins);
            this.groupBox7.Controls.Add(this.btnNaturezaReceitaCofins);
            this.groupBox7.Controls.Add(this.txtIdNaturezaReceitaCofins);
            this.groupBox7.Controls.Add(this.lblPercCofins);
            this.groupBox7.Controls.Add(this.lblDescnaturezaReceitaCofins);
            this.groupBox7.Controls.Add(this.txtPercCofins);
            this.groupBox7.Controls.Add(this.lblCodNaturezaReceitaCofins);
            this.groupBox7.Controls.Add(this.lblCstTipoCofins);
            this.groupBox7.Controls.Add(this.btnCstPesqCofinsVenda);
            this.groupBox7.Controls.Add(this.lblCstCofinsVenda);
            this.groupBox7.Controls.Add(this.txtCstCodCofinsVenda);
            this.groupBox7.Controls.Add(this.lblCstDescricaoCofinsVenda);
            this.groupBox7.Location = new System.Drawing.Point(6, 249);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(331, 125);
            this.groupBox7.TabIndex = 5;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Operações de Venda";
            // 
            // lblNaturezaReceitaCofins
            // 
            this.lblNaturezaReceitaCofins.Location = new System.Drawing.Point(9, 75);
            this.lblNaturezaReceitaCofins.Name = "lblNaturezaReceitaCofins";
            this.lblNaturezaReceitaCofins.Size = new System.Drawing.Size(51, 34);
            this.lblNaturezaReceitaCofins.TabIndex = 7;
            this.lblNaturezaReceitaCofins.Text = "Natureza Receita:";
            // 
            // btnNaturezaReceitaCofins
            // 
            this.btnNaturezaReceitaCofins.Enabled = false;
            this.btnNaturezaReceitaCofins.Image = ((System.Drawing.Image)(resources.GetObject("btnNaturezaReceitaCofins.Image")));
            this.btnNaturezaReceitaCofins.Location = new System.Drawing.Point(107, 70);
            this.btnNaturezaReceitaCofins.Name = "btnNaturezaReceitaCofins";
            this.btnNaturezaReceitaCofins.Size = new System.Drawing.Size(26, 23);
            this.btnNaturezaReceitaCofins.TabIndex = 9;
            this.btnNaturezaReceitaCofins.UseVisualStyleBackColor = true;
            this.btnNaturezaReceitaCofins.Click += new System.EventHandler(this.btnNaturezaReceitaCofins_Click);
            // 
            // txtIdNaturezaReceitaCofins
            // 
            this.txtIdNaturezaReceitaCofins.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 926);
            this.txtIdNaturezaReceitaCofins.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtIdNaturezaReceitaCofins.AutoFormat = false;
            this.txtIdNaturezaReceitaCofins.AutoSelectNextControl = false;
            this.txtIdNaturezaReceitaCofins.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtIdNaturezaReceitaCofins.DestacaValorNegativo = false;
            this.txtIdNaturezaReceitaCofins.Location = new System.Drawing.Point(64, 73);
            this.txtIdNaturezaReceitaCofins.Name = "txtIdNaturezaReceitaCofins";
            this.txtIdNaturezaReceitaCofins.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIdNaturezaReceitaCofins.Size = new System.Drawing.Size(40, 20);
            this.txtIdNaturezaReceitaCofins.TabIndex = 8;
            this.txtIdNaturezaReceitaCofins.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdNaturezaReceitaCofins.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIdNaturezaReceitaCofins.TextChanged += new System.EventHandler(this.txtIdNaturezaReceitaCofins_TextChanged);
            this.txtIdNaturezaReceitaCofins.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdNaturezaReceitaCofins_KeyDown);
            this.txtIdNaturezaReceitaCofins.Leave += new System.EventHandler(this.txtIdNaturezaReceitaCofins_Leave);
            // 
            // lblPercCofins
            // 
            this.lblPercCofins.AutoSize = true;
            this.lblPercCofins.Location = new System.Drawing.Point(181, 20);
            this.lblPercCofins.Name = "lblPercCofins";
            this.lblPercCofins.Size = new System.Drawing.Size(67, 13);
            this.lblPercCofins.TabIndex = 5;
            this.lblPercCofins.Text = "Alíquota (%):";
            // 
            // lblDescnaturezaReceitaCofins
            // 
            this.lblDescnaturezaReceitaCofins.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescnaturezaReceitaCofins.Location = new System.Drawing.Point(64, 98);
            this.lblDescnaturezaReceitaCofins.Name = "lblDescnaturezaReceitaCofins";
            this.lblDescnaturezaReceitaCofins.Size = new System.Drawing.Size(261, 18);
            this.lblDescnaturezaReceitaCofins.TabIndex = 11;
            // 
            // txtPercCofins
            // 
            this.txtPercCofins.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 936);
            this.txtPercCofins.AsDecimal = new decimal(new int[] { 0, 0, 0, 131072 });
            this.txtPercCofins.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.InsertFormatValue2Decimals;
            this.txtPercCofins.DestacaValorNegativo = false;
            this.txtPercCofins.Location = new System.Drawing.Point(254, 17);
            this.txtPercCofins.Name = "txtPercCofins";
            this.txtPercCofins.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtPercCofins.Size = new System.Drawing.Size(71, 20);
            this.txtPercCofins.TabIndex = 6;
            this.txtPercCofins.Tag = "";
            this.txtPercCofins.Text = "0,00";
            this.txtPercCofins.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPercCofins.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblCodNaturezaReceitaCofins
            // 
            this.lblCodNaturezaReceitaCofins.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodNaturezaReceitaCofins.Location = new System.Drawing.Point(137, 73);
            this.lblCodNaturezaReceitaCofins.Name = "lblCodNaturezaReceitaCofins";
            this.lblCodNaturezaReceitaCofins.Size = new System.Drawing.Size(31, 18);
            this.lblCodNaturezaReceitaCofins.TabIndex = 10;
            this.lblCodNaturezaReceitaCofins.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCstTipoCofins
            // 
            this.lblCstTipoCofins.AutoSize = true;
            this.lblCstTipoCofins.Location = new System.Drawing.Point(9, 28);
            this.lblCstTipoCofins.Name = "lblCstTipoCofins";
            this.lblCstTipoCofins.Size = new System.Drawing.Size(31, 13);
            this.lblCstTipoCofins.TabIndex = 0;
            this.lblCstTipoCofins.Text = "CST:";
            // 
            // btnCstPesqCofinsVenda
            // 
            this.btnCstPesqCofinsVenda.Image = ((System.Drawing.Image)(resources.GetObject("btnCstPesqCofinsVenda.Image")));
            this.btnCstPesqCofinsVenda.Location = new System.Drawing.Point(107, 15);
            this.btnCstPesqCofinsVenda.Name = "btnCstPesqCofinsVenda";
            this.btnCstPesqCofinsVenda.Size = new System.Drawing.Size(26, 23);
            this.btnCstPesqCofinsVenda.TabIndex = 2;
            this.btnCstPesqCofinsVenda.UseVisualStyleBackColor = true;
            this.btnCstPesqCofinsVenda.Click += new System.EventHandler(this.btnCstPesqCofinsVenda_Click);
            // 
            // lblCstCofinsVenda
            // 
            this.lblCstCofinsVenda.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCstCofinsVenda.Location = new System.Drawing.Point(137, 21);
            this.lblCstCofinsVenda.Name = "lblCstCofinsVenda";
            this.lblCstCofinsVenda.Size = new System.Drawing.Size(31, 17);
            this.lblCstCofinsVenda.TabIndex = 3;
            this.lblCstCofinsVenda.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCstCodCofinsVenda
            // 
            this.txtCstCodCofinsVenda.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 951);
            this.txtCstCodCofinsVenda.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtCstCodCofinsVenda.AutoFormat = false;
            this.txtCstCodCofinsVenda.AutoSelectNextControl = false;
            this.txtCstCodCofinsVenda.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtCstCodCofinsVenda.DestacaValorNegativo = false;
            this.txtCstCodCofinsVenda.Location = new System.Drawing.Point(64, 18);
            this.txtCstCodCofinsVenda.Name = "txtCstCodCofinsVenda";
            this.txtCstCodCofinsVenda.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCstCodCofinsVenda.Size = new System.Drawing.Size(39, 20);
            this.txtCstCodCofinsVenda.TabIndex = 1;
            this.txtCstCodCofinsVenda.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCstCodCofinsVenda.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCstCodCofinsVenda.TextChanged += new System.EventHandler(this.txtCstCodCofinsVenda_TextChanged);
            this.txtCstCodCofinsVenda.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCstCodCofinsVenda_KeyDown);
            this.txtCstCodCofinsVenda.Leave += new System.EventHandler(this.txtCstCodCofinsVenda_Leave);
            // 
            // lblCstDescricaoCofinsVenda
            // 
            this.lblCstDescricaoCofinsVenda.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCstDescricaoCofinsVenda.Location = new System.Drawing.Point(64, 43);
            this.lblCstDescricaoCofinsVenda.Name = "lblCstDescricaoCofinsVenda";
            this.lblCstDescricaoCofinsVenda.Size = new System.Drawing.Size(261, 18);
            this.lblCstDescricaoCofinsVenda.TabIndex = 4;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.lblPercCofinsEntrada);
            this.groupBox6.Controls.Add(this.lblCstCofinsCompra);
            this.groupBox6.Controls.Add(this.lblCstDescricaoCofinsCompra);
            this.groupBox6.Controls.Add(this.txtPercCofinsEntrada);
            this.groupBox6.Controls.Add(this.txtCstCodCofinsCompra);
            this.groupBox6.Controls.Add(this.btnCstPesqCofinsCompra);
            this.groupBox6.Controls.Add(this.label80);
            this.groupBox6.Controls.Add(this.lblBaseCalcCredCofins);
            this.groupBox6.Controls.Add(this.btnBaseCalcCredCofins);
            this.groupBox6.Controls.Add(this.txtIdBaseCalcCredCofins);
            this.groupBox6.Controls.Add(this.lblTipoCredApurCofins);
            this.groupBox6.Controls.Add(this.lblCodTipoCredApurCofins);
            this.groupBox6.Controls.Add(this.btnTipoCredApurCofins);
            this.groupBox6.Controls.Add(this.lblCodBaseCalcCredCofins);
            this.groupBox6.Controls.Add(this.lblDescBaseCalcCredCofins);
            this.groupBox6.Controls.Add(this.lblDescTipoCredApurCofins);
            this.groupBox6.Controls.Add(this.txtIdTipoCredApurCofins);
            this.groupBox6.Location = new System.Drawing.Point(6, 68);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(331, 169);
            this.groupBox6.TabIndex = 4;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Operações de Compra";
            // 
            // lblPercCofinsEntrada
            // 
            this.lblPercCofinsEntrada.AutoSize = true;
            this.lblPercCofinsEntrada.Location = new System.Drawing.Point(181, 22);
            this.lblPercCofinsEntrada.Name = "lblPercCofinsEntrada";
            this.lblPercCofinsEntrada.Size = new System.Drawing.Size(67, 13);
            this.lblPercCofinsEntrada.TabIndex = 5;
            this.lblPercCofinsEntrada.Text = "Alíquota (%):";
            // 
            // lblCstCofinsCompra
            // 
            this.lblCstCofinsCompra.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCstCofinsCompra.Location = new System.Drawing.Point(136, 21);
            this.lblCstCofinsCompra.Name = "lblCstCofinsCompra";
            this.lblCstCofinsCompra.Size = new System.Drawing.Size(31, 18);
            this.lblCstCofinsCompra.TabIndex = 3;
            this.lblCstCofinsCompra.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCstDescricaoCofinsCompra
            // 
            this.lblCstDescricaoCofinsCompra.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCstDescricaoCofinsCompra.Location = new System.Drawing.Point(64, 44);
            this.lblCstDescricaoCofinsCompra.Name = "lblCstDescricaoCofinsCompra";
            this.lblCstDescricaoCofinsCompra.Size = new System.Drawing.Size(261, 18);
            this.lblCstDescricaoCofinsCompra.TabIndex = 4;
            // 
            // txtPercCofinsEntrada
            // 
            this.txtPercCofinsEntrada.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 973);
            this.txtPercCofinsEntrada.AsDecimal = new decimal(new int[] { 0, 0, 0, 131072 });
            this.txtPercCofinsEntrada.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.InsertFormatValue2Decimals;
            this.txtPercCofinsEntrada.DestacaValorNegativo = false;
            this.txtPercCofinsEntrada.Location = new System.Drawing.Point(254, 19);
            this.txtPercCofinsEntrada.Name = "txtPercCofinsEntrada";
            this.txtPercCofinsEntrada.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtPercCofinsEntrada.Size = new System.Drawing.Size(71, 20);
            this.txtPercCofinsEntrada.TabIndex = 6;
            this.txtPercCofinsEntrada.Tag = "";
            this.txtPercCofinsEntrada.Text = "0,00";
            this.txtPercCofinsEntrada.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPercCofinsEntrada.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // txtCstCodCofinsCompra
            // 
            this.txtCstCodCofinsCompra.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 977);
            this.txtCstCodCofinsCompra.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtCstCodCofinsCompra.AutoFormat = false;
            this.txtCstCodCofinsCompra.AutoSelectNextControl = false;
            this.txtCstCodCofinsCompra.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtCstCodCofinsCompra.DestacaValorNegativo = false;
            this.txtCstCodCofinsCompra.Location = new System.Drawing.Point(64, 19);
            this.txtCstCodCofinsCompra.Name = "txtCstCodCofinsCompra";
            this.txtCstCodCofinsCompra.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCstCodCofinsCompra.Size = new System.Drawing.Size(39, 20);
            this.txtCstCodCofinsCompra.TabIndex = 1;
            this.txtCstCodCofinsCompra.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCstCodCofinsCompra.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCstCodCofinsCompra.TextChanged += new System.EventHandler(this.txtCstCodCofinsCompra_TextChanged);
            this.txtCstCodCofinsCompra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCstCodCofinsCompra_KeyDown);
            this.txtCstCodCofinsCompra.Leave += new System.EventHandler(this.txtCstCodCofinsCompra_Leave);
            // 
            // btnCstPesqCofinsCompra
            // 
            this.btnCstPesqCofinsCompra.Image = ((System.Drawing.Image)(resources.GetObject("btnCstPesqCofinsCompra.Image")));
            this.btnCstPesqCofinsCompra.Location = new System.Drawing.Point(106, 16);
            this.btnCstPesqCofinsCompra.Name = "btnCstPesqCofinsCompra";
            this.btnCstPesqCofinsCompra.Size = new System.Drawing.Size(26, 23);
            this.btnCstPesqCofinsCompra.TabIndex = 2;
            this.btnCstPesqCofinsCompra.UseVisualStyleBackColor = true;
            this.btnCstPesqCofinsCompra.Click += new System.EventHandler(this.btnCstPesqCofinsCompra_Click);
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(9, 27);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(31, 13);
            this.label80.TabIndex = 0;
            this.label80.Text = "CST:";
            // 
            // lblBaseCalcCredCofins
            // 
            this.lblBaseCalcCredCofins.Location = new System.Drawing.Point(9, 72);
            this.lblBaseCalcCredCofins.Name = "lblBaseCalcCredCofins";
            this.lblBaseCalcCredCofins.Size = new System.Drawing.Size(45, 44);
            this.lblBaseCalcCredCofins.TabIndex = 7;
            this.lblBaseCalcCredCofins.Text = "Base Cálculo Crédito:";
            // 
            // btnBaseCalcCredCofins
            // 
            this.btnBaseCalcCredCofins.Enabled = false;
            this.btnBaseCalcCredCofins.Image = ((System.Drawing.Image)(resources.GetObject("btnBaseCalcCredCofins.Image")));
            this.btnBaseCalcCredCofins.Location = new System.Drawing.Point(107, 67);
            this.btnBaseCalcCredCofins.Name = "btnBaseCalcCredCofins";
            this.btnBaseCalcCredCofins.Size = new System.Drawing.Size(26, 23);
            this.btnBaseCalcCredCofins.TabIndex = 9;
            this.btnBaseCalcCredCofins.UseVisualStyleBackColor = true;
            this.btnBaseCalcCredCofins.Click += new System.EventHandler(this.btnBaseCalcCredCofins_Click);
            // 
            // txtIdBaseCalcCredCofins
            // 
            this.txtIdBaseCalcCredCofins.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 989);
            this.txtIdBaseCalcCredCofins.AsDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            this.txtIdBaseCalcCredCofins.AutoFormat = false;
            this.txtIdBaseCalcCredCofins.AutoSelectNextControl = false;
            this.txtIdBaseCalcCredCofins.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.OnlyNumbers;
            this.txtIdBaseCalcCredCofins.DestacaValorNegativo = false;
            this.txtIdBaseCalcCredCofins.Location = new System.Drawing.Point(64, 70);
            this.txtIdBaseCalcCredCofins.Name = "txtIdBaseCalcCredCofins";
            this.txtIdBaseCalcCredCofins.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIdBaseCalcCredCofins.Size = new System.Drawing.Size(39, 20);
            this.txtIdBaseCalcCredCofins.TabIndex = 8;
            this.txtIdBaseCalcCredCofins.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIdBaseCalcCredCofins.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIdBaseCalcCredCofins.TextChanged += new System.EventHandler(this.txtIdBaseCalcCredCofins_TextChanged);
            this.txtIdBaseCalcCredCofins.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdBaseCalcCredCofins_KeyDown);
            this.txtIdBaseCalcCredCofins.Leave += new System.EventHandler(this.txtIdBaseCalcCredCofins_Leave);
            // 
            // lblTipoCredApurCofins
            // 
            this.lblTipoCredApurCofins.Location = new System.Drawing.Point(9, 126);
            this.lblTipoCredApurCofins.Name = "lblTipoCredApurCofins";
            this.lblTipoCredApurCofins.Size = new System.Drawing.Size(51, 34);
            this.lblTipoCredApurCofins.TabIndex = 12;
            this.lblTipoCredApurCofins.Text = "Tipo Crédito:";
            // 
            // lblCodTipoCredApurCofins
            // 
            this.lblCodTipoCredApurCofins.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodTipoCredApurCofins.Location = new System.Drawing.Point(136, 121);
            this.lblCodTipoCredApurCofins.Name = "lblCodTipoCredApurCofins";
            this.lblCodTipoCredApurCofins.Size = new System.Drawing.Size(31, 18);
            this.lblCodTipoCredApurCofins.TabIndex = 15;
            this.lblCodTipoCredApurCofins.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnTipoCredApurCofins
            // 
            this.btnTipoCredApurCofins.Enabled = false;
            this.btnTipoCredApurCofins.Image = ((System.Drawing.Image)(resources.GetObject("btnTipoCredApurCofins.Image")));
            this.btnTipoCredApurCofins.Location = new System.Drawing.Point(106, 116);
            this.btnTipoCredApurCofins.Name = "btnTipoCredApurCofins";
            this.btnTipoCredApurCofins.Size = new System.Drawing.Size(26, 23);
            this.btnTipoCredApurCofins.TabIndex = 14;
            this.btnTipoCredApurCofins.UseVisualStyleBackColor = true;
            this.btnTipoCredApurCofins.Click += new System.EventHandler(this.btnTipoCredApurCofins_Click);
            // 
            // lblCodBaseCalcCredCofins
            // 
            this.lblCodBaseCalcCredCofins.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodBaseCalcCredCofins.Location = new System.Drawing.Point(137, 72);
            this.lblCodBaseCalcCredCofins.Name = "lblCodBaseCalcCredCofins";
        }
    }
}
