using System;
using System.ComponentModel;
using System.Windows.Forms;
using Draberix.Controls;
using Draberix.Models;
using Draberix.Solus;
using Draberix.Solus.dbControls;
using static Draberix.Solus.FindProd;
using Draberix.Solus.Properties;
using ProgressODoom;

namespace Draberix.Solus
{
	public partial class frmCadProdutos : mdlBaseEdit
	{
		/// <summary>
		/// The decimal flag 262144 sets scale 4 and 131072 sets scale 2, matching the "0,0000" and
		/// "0,00" texts.
		/// </summary>
		private void InitializeComponentPart2() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCadProdutos));
            this.txtPctTaxaServico.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Double_2Decimal_3Digits;
            this.txtPctTaxaServico.DestacaValorNegativo = false;
            this.txtPctTaxaServico.ForeColor = System.Drawing.Color.Black;
            this.txtPctTaxaServico.Location = new System.Drawing.Point(107, 67);
            this.txtPctTaxaServico.Name = "txtPctTaxaServico";
            this.txtPctTaxaServico.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtPctTaxaServico.Size = new System.Drawing.Size(103, 20);
            this.txtPctTaxaServico.TabIndex = 5;
            this.txtPctTaxaServico.Text = "0,0000";
            this.txtPctTaxaServico.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPctTaxaServico.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(6, 70);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(90, 13);
            this.label58.TabIndex = 4;
            this.label58.Text = "Taxa Serviço (%):";

            //
            // lblFamilia
            //
            this.lblFamilia.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFamilia.Location = new System.Drawing.Point(425, 17);
            this.lblFamilia.Name = "lblFamilia";
            this.lblFamilia.Size = new System.Drawing.Size(284, 20);
            this.lblFamilia.TabIndex = 14;
            this.lblFamilia.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // btnIncluiFamilia
            //
            this.btnIncluiFamilia.Image = ((System.Drawing.Image)(resources.GetObject("btnIncluiFamilia.Image")));
            this.btnIncluiFamilia.Location = new System.Drawing.Point(395, 15);
            this.btnIncluiFamilia.Name = "btnIncluiFamilia";
            this.btnIncluiFamilia.Size = new System.Drawing.Size(24, 22);
            this.btnIncluiFamilia.TabIndex = 13;
            this.btnIncluiFamilia.UseVisualStyleBackColor = true;
            this.btnIncluiFamilia.Click += new System.EventHandler(this.btnIncluiFamilia_Click);
            //
            // btnLocalizaFamilia
            //
            this.btnLocalizaFamilia.Image = ((System.Drawing.Image)(resources.GetObject("btnLocalizaFamilia.Image")));
            this.btnLocalizaFamilia.Location = new System.Drawing.Point(372, 15);
            this.btnLocalizaFamilia.Name = "btnLocalizaFamilia";
            this.btnLocalizaFamilia.Size = new System.Drawing.Size(24, 22);
            this.btnLocalizaFamilia.TabIndex = 12;
            this.btnLocalizaFamilia.UseVisualStyleBackColor = true;
            this.btnLocalizaFamilia.Click += new System.EventHandler(this.btnLocalizaFamilia_Click);
            //
            // txtNrTerminal
            //
            this.txtNrTerminal.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 300);
            this.txtNrTerminal.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtNrTerminal.AutoFormat = false;
            this.txtNrTerminal.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtNrTerminal.DestacaValorNegativo = false;
            this.txtNrTerminal.Location = new System.Drawing.Point(107, 42);
            this.txtNrTerminal.Name = "txtNrTerminal";
            this.txtNrTerminal.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNrTerminal.Size = new System.Drawing.Size(103, 20);
            this.txtNrTerminal.TabIndex = 3;
            this.txtNrTerminal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNrTerminal.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // txtFamilia
            //
            this.txtFamilia.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 303);
            this.txtFamilia.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtFamilia.AutoFormat = false;
            this.txtFamilia.AutoSelectNextControl = false;
            this.txtFamilia.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtFamilia.DestacaValorNegativo = false;
            this.txtFamilia.Location = new System.Drawing.Point(293, 15);
            this.txtFamilia.Name = "txtFamilia";
            this.txtFamilia.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtFamilia.Size = new System.Drawing.Size(73, 20);
            this.txtFamilia.TabIndex = 11;
            this.txtFamilia.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtFamilia.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtFamilia.TextChanged += new System.EventHandler(this.txtFamilia_TextChanged);
            this.txtFamilia.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFamilia_KeyDown);
            this.txtFamilia.Leave += new System.EventHandler(this.txtFamilia_Leave);
            //
            // txtComissao
            //
            this.txtComissao.AmountOfDecimals = 4;
            this.txtComissao.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 308);
            this.txtComissao.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.txtComissao.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Double_2Decimal_3Digits;
            this.txtComissao.DestacaValorNegativo = false;
            this.txtComissao.ForeColor = System.Drawing.Color.Black;
            this.txtComissao.Location = new System.Drawing.Point(107, 16);
            this.txtComissao.MaxLength = 16;
            this.txtComissao.Name = "txtComissao";
            this.txtComissao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtComissao.Size = new System.Drawing.Size(103, 20);
            this.txtComissao.TabIndex = 1;
            this.txtComissao.Text = "0,0000";
            this.txtComissao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtComissao.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // label27
            //
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(220, 19);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(44, 13);
            this.label27.TabIndex = 10;
            this.label27.Text = "Família:";
            //
            // label26
            //
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 45);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(67, 13);
            this.label26.TabIndex = 2;
            this.label26.Text = "Nr. Terminal:";
            //
            // label25
            //
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 19);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(72, 13);
            this.label25.TabIndex = 0;
            this.label25.Text = "Comissão (%):";

            this.tbEstoque.Controls.Add(this.grpEstoqueAtual);
            this.tbEstoque.Controls.Add(this.txtEstMinimo);
            this.tbEstoque.Controls.Add(this.txtEstIdeal);
            this.tbEstoque.Controls.Add(this.label31);
            this.tbEstoque.Controls.Add(this.label30);
            this.tbEstoque.Location = new System.Drawing.Point(4, 40);
            this.tbEstoque.Name = "tbEstoque";
            this.tbEstoque.Padding = new System.Windows.Forms.Padding(3);
            this.tbEstoque.Size = new System.Drawing.Size(733, 491);
            this.tbEstoque.TabIndex = 3;
            this.tbEstoque.Text = "Estoque";
            this.tbEstoque.UseVisualStyleBackColor = true;
            //
            // grpEstoqueAtual
            //
            this.grpEstoqueAtual.Controls.Add(this.pnClienteEstoque);
            this.grpEstoqueAtual.Controls.Add(this.pnEstoqueAtualBotoes);
            this.grpEstoqueAtual.Location = new System.Drawing.Point(6, 6);
            this.grpEstoqueAtual.Name = "grpEstoqueAtual";
            this.grpEstoqueAtual.Size = new System.Drawing.Size(433, 351);
            this.grpEstoqueAtual.TabIndex = 0;
            this.grpEstoqueAtual.TabStop = false;
            this.grpEstoqueAtual.Text = "Estoques";
            //
            // pnClienteEstoque
            //
            this.pnClienteEstoque.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnClienteEstoque.Controls.Add(this.lstEstoquesAtuais);
            this.pnClienteEstoque.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnClienteEstoque.Location = new System.Drawing.Point(3, 16);
            this.pnClienteEstoque.Name = "pnClienteEstoque";
            this.pnClienteEstoque.Size = new System.Drawing.Size(427, 299);
            this.pnClienteEstoque.TabIndex = 1;
            //
            // lstEstoquesAtuais
            //
            this.lstEstoquesAtuais.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstEstoquesAtuais.FullRowSelect = true;
            this.lstEstoquesAtuais.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstEstoquesAtuais.HideSelection = false;
            this.lstEstoquesAtuais.ItemAlternateBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.lstEstoquesAtuais.ItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(213)))));
            this.lstEstoquesAtuais.Location = new System.Drawing.Point(0, 0);
            this.lstEstoquesAtuais.Name = "lstEstoquesAtuais";
            this.lstEstoquesAtuais.OwnerDraw = true;
            this.lstEstoquesAtuais.Size = new System.Drawing.Size(423, 295);
            this.lstEstoquesAtuais.TabIndex = 3;
            this.lstEstoquesAtuais.UseCompatibleStateImageBehavior = false;
            this.lstEstoquesAtuais.DoubleClick += new System.EventHandler(this.lstEstoquesAtuais_DoubleClick);
            //
            // pnEstoqueAtualBotoes
            //
            this.pnEstoqueAtualBotoes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnEstoqueAtualBotoes.Controls.Add(this.label62);
            this.pnEstoqueAtualBotoes.Controls.Add(this.btnAdicionarEstoque);
            this.pnEstoqueAtualBotoes.Controls.Add(this.btnRemoverEstoque);
            this.pnEstoqueAtualBotoes.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnEstoqueAtualBotoes.Location = new System.Drawing.Point(3, 315);
            this.pnEstoqueAtualBotoes.Name = "pnEstoqueAtualBotoes";
            this.pnEstoqueAtualBotoes.Size = new System.Drawing.Size(427, 33);
            this.pnEstoqueAtualBotoes.TabIndex = 0;
            //
            // label62
            //
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(6, 9);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(136, 13);
            this.label62.TabIndex = 2;
            this.label62.Text = "<Duplo Clique para Alterar>";
            //
            // btnAdicionarEstoque
            //
            this.btnAdicionarEstoque.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdicionarEstoque.Location = new System.Drawing.Point(216, 4);
            this.btnAdicionarEstoque.Name = "btnAdicionarEstoque";
            this.btnAdicionarEstoque.Size = new System.Drawing.Size(99, 23);
            this.btnAdicionarEstoque.TabIndex = 0;
            this.btnAdicionarEstoque.Text = "Adicionar F9";
            this.btnAdicionarEstoque.UseVisualStyleBackColor = true;
            this.btnAdicionarEstoque.Click += new System.EventHandler(this.btnAdicionarEstoque_Click);
            //
            // btnRemoverEstoque
            //
            this.btnRemoverEstoque.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoverEstoque.Location = new System.Drawing.Point(321, 4);
            this.btnRemoverEstoque.Name = "btnRemoverEstoque";
            this.btnRemoverEstoque.Size = new System.Drawing.Size(99, 23);
            this.btnRemoverEstoque.TabIndex = 1;
            this.btnRemoverEstoque.Text = "Remover F10";
            this.btnRemoverEstoque.UseVisualStyleBackColor = true;
            this.btnRemoverEstoque.Click += new System.EventHandler(this.btnRemoverEstoque_Click);
            //
            // txtEstMinimo
            //
            this.txtEstMinimo.AmountOfDecimals = 4;
            this.txtEstMinimo.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 355);
            this.txtEstMinimo.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.txtEstMinimo.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Double_2Decimal_3Digits;
            this.txtEstMinimo.DestacaValorNegativo = false;
            this.txtEstMinimo.ForeColor = System.Drawing.Color.Black;
            this.txtEstMinimo.Location = new System.Drawing.Point(451, 84);
            this.txtEstMinimo.Name = "txtEstMinimo";
            this.txtEstMinimo.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtEstMinimo.Size = new System.Drawing.Size(89, 20);
            this.txtEstMinimo.TabIndex = 2;
            this.txtEstMinimo.Text = "0,0000";
            this.txtEstMinimo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtEstMinimo.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // txtEstIdeal
            //
            this.txtEstIdeal.AmountOfDecimals = 4;
            this.txtEstIdeal.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 361);
            this.txtEstIdeal.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.txtEstIdeal.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Double_2Decimal_3Digits;
            this.txtEstIdeal.DestacaValorNegativo = false;
            this.txtEstIdeal.ForeColor = System.Drawing.Color.Black;
            this.txtEstIdeal.Location = new System.Drawing.Point(451, 41);
            this.txtEstIdeal.Name = "txtEstIdeal";
            this.txtEstIdeal.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtEstIdeal.Size = new System.Drawing.Size(89, 20);
            this.txtEstIdeal.TabIndex = 1;
            this.txtEstIdeal.Text = "0,0000";
            this.txtEstIdeal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtEstIdeal.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // label31
            //
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(448, 68);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(45, 13);
            this.label31.TabIndex = 4;
            this.label31.Text = "Mínimo:";
            //
            // label30
            //
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(448, 25);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(33, 13);
            this.label30.TabIndex = 2;
            this.label30.Text = "Ideal:";

            this.tbTributacao.BackColor = System.Drawing.Color.Transparent;
            this.tbTributacao.Controls.Add(this.tabImpostos);
            this.tbTributacao.Controls.Add(this.grpModeloTributacao);
            this.tbTributacao.Location = new System.Drawing.Point(4, 40);
            this.tbTributacao.Name = "tbTributacao";
            this.tbTributacao.Padding = new System.Windows.Forms.Padding(3);
            this.tbTributacao.Size = new System.Drawing.Size(733, 491);
            this.tbTributacao.TabIndex = 4;
            this.tbTributacao.Text = "Tributação";
            //
            // tabImpostos
            //
            this.tabImpostos.Controls.Add(this.tabTribGeral);
            this.tabImpostos.Controls.Add(this.tabTribICMS);
            this.tabImpostos.Controls.Add(this.tabTribPISCOFINS);
            this.tabImpostos.Location = new System.Drawing.Point(6, 56);
            this.tabImpostos.Name = "tabImpostos";
            this.tabImpostos.SelectedIndex = 0;
            this.tabImpostos.Size = new System.Drawing.Size(721, 429);
            this.tabImpostos.TabIndex = 1;
            //
            // tabTribGeral
            //
            this.tabTribGeral.Controls.Add(this.panel1);
            this.tabTribGeral.Location = new System.Drawing.Point(4, 22);
            this.tabTribGeral.Name = "tabTribGeral";
            this.tabTribGeral.Padding = new System.Windows.Forms.Padding(3);
            this.tabTribGeral.Size = new System.Drawing.Size(713, 403);
            this.tabTribGeral.TabIndex = 0;
            this.tabTribGeral.Text = "Geral";
            this.tabTribGeral.UseVisualStyleBackColor = true;
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.grpBeneficioFiscal);
            this.panel1.Controls.Add(this.grpIndProducaoEscalaRelevante);
            this.panel1.Controls.Add(this.grpCEST);
            this.panel1.Controls.Add(this.grpCfop);
            this.panel1.Controls.Add(this.grpNcm);
            this.panel1.Controls.Add(this.grpAliquota);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(707, 397);
            this.panel1.TabIndex = 0;
            //
            // grpBeneficioFiscal
            //
            this.grpBeneficioFiscal.Controls.Add(this.txtCodBeneficioFiscal);
            this.grpBeneficioFiscal.Controls.Add(this.lblBeneficioFiscal);
            this.grpBeneficioFiscal.Location = new System.Drawing.Point(363, 253);
            this.grpBeneficioFiscal.Name = "grpBeneficioFiscal";
            this.grpBeneficioFiscal.Size = new System.Drawing.Size(333, 62);
            this.grpBeneficioFiscal.TabIndex = 29;
            this.grpBeneficioFiscal.TabStop = false;
            this.grpBeneficioFiscal.Text = "Código de Beneficio Fiscal";
            //
            // txtCodBeneficioFiscal
            //
            this.txtCodBeneficioFiscal.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 379);
            this.txtCodBeneficioFiscal.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodBeneficioFiscal.AutoFormat = false;
            this.txtCodBeneficioFiscal.AutoSelectNextControl = false;
            this.txtCodBeneficioFiscal.DestacaValorNegativo = false;
            this.txtCodBeneficioFiscal.Location = new System.Drawing.Point(74, 23);
            this.txtCodBeneficioFiscal.MaxLength = 10;
            this.txtCodBeneficioFiscal.Name = "txtCodBeneficioFiscal";
            this.txtCodBeneficioFiscal.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodBeneficioFiscal.Size = new System.Drawing.Size(201, 20);
            this.txtCodBeneficioFiscal.TabIndex = 30;
            this.txtCodBeneficioFiscal.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // lblBeneficioFiscal
            //
            this.lblBeneficioFiscal.AutoSize = true;
            this.lblBeneficioFiscal.Location = new System.Drawing.Point(7, 23);
            this.lblBeneficioFiscal.Name = "lblBeneficioFiscal";
            this.lblBeneficioFiscal.Size = new System.Drawing.Size(46, 13);
            this.lblBeneficioFiscal.TabIndex = 29;
            this.lblBeneficioFiscal.Text = "Código :";
            //
            // grpIndProducaoEscalaRelevante
            //
            this.grpIndProducaoEscalaRelevante.Controls.Add(this.txtCnpjFabricante);
            this.grpIndProducaoEscalaRelevante.Controls.Add(this.lblCnpjFabri);
            this.grpIndProducaoEscalaRelevante.Controls.Add(this.chkProduzidoEscalaRele);
            this.grpIndProducaoEscalaRelevante.Location = new System.Drawing.Point(9, 253);
            this.grpIndProducaoEscalaRelevante.Name = "grpIndProducaoEscalaRelevante";
            this.grpIndProducaoEscalaRelevante.Size = new System.Drawing.Size(348, 62);
            this.grpIndProducaoEscalaRelevante.TabIndex = 9;
            this.grpIndProducaoEscalaRelevante.TabStop = false;
            this.grpIndProducaoEscalaRelevante.Text = "Indicador de Produção em Escala Relevante";
            //
            // txtCnpjFabricante
            //
            this.txtCnpjFabricante.Enabled = false;
            this.txtCnpjFabricante.Location = new System.Drawing.Point(119, 36);
            this.txtCnpjFabricante.Mask = "##,###,###/####-##";
            this.txtCnpjFabricante.Name = "txtCnpjFabricante";
            this.txtCnpjFabricante.Size = new System.Drawing.Size(106, 20);
            this.txtCnpjFabricante.TabIndex = 30;
            this.txtCnpjFabricante.Leave += new System.EventHandler(this.txtCnpjFabricante_Leave);
            //
            // lblCnpjFabri
            //
            this.lblCnpjFabri.AutoSize = true;
            this.lblCnpjFabri.Location = new System.Drawing.Point(9, 43);
            this.lblCnpjFabri.Name = "lblCnpjFabri";
            this.lblCnpjFabri.Size = new System.Drawing.Size(93, 13);
            this.lblCnpjFabri.TabIndex = 9;
            this.lblCnpjFabri.Text = "CNPJ Fabricante :";
            //
            // chkProduzidoEscalaRele
            //
            this.chkProduzidoEscalaRele.AutoSize = true;
            this.chkProduzidoEscalaRele.Location = new System.Drawing.Point(12, 20);
            this.chkProduzidoEscalaRele.Name = "chkProduzidoEscalaRele";
            this.chkProduzidoEscalaRele.Size = new System.Drawing.Size(177, 17);
            this.chkProduzidoEscalaRele.TabIndex = 28;
            this.chkProduzidoEscalaRele.Text = "Produzido em Escala Relevante";
            this.chkProduzidoEscalaRele.UseVisualStyleBackColor = true;
            this.chkProduzidoEscalaRele.CheckedChanged += new System.EventHandler(this.chkProduzidoEscalaRele_CheckedChanged);
            //
            // grpCEST
            //
            this.grpCEST.Controls.Add(this.lblDescricaoCEST);
            this.grpCEST.Controls.Add(this.txtCodCEST);
            this.grpCEST.Controls.Add(this.lblCest);
            this.grpCEST.Controls.Add(this.btnProcuraCEST);
            this.grpCEST.Location = new System.Drawing.Point(9, 179);
            this.grpCEST.Name = "grpCEST";
            this.grpCEST.Size = new System.Drawing.Size(687, 68);
            this.grpCEST.TabIndex = 3;
            this.grpCEST.TabStop = false;
            this.grpCEST.Text = "CEST";
            //
            // lblDescricaoCEST
            //
            this.lblDescricaoCEST.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescricaoCEST.Location = new System.Drawing.Point(119, 42);
            this.lblDescricaoCEST.Name = "lblDescricaoCEST";
            this.lblDescricaoCEST.Size = new System.Drawing.Size(555, 24);
            this.lblDescricaoCEST.TabIndex = 6;
            this.lblDescricaoCEST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtCodCEST
            //
            this.txtCodCEST.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 414);
            this.txtCodCEST.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodCEST.DestacaValorNegativo = false;
            this.txtCodCEST.Location = new System.Drawing.Point(12, 42);
            this.txtCodCEST.Name = "txtCodCEST";
            this.txtCodCEST.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodCEST.Size = new System.Drawing.Size(67, 20);
            this.txtCodCEST.TabIndex = 8;
            this.txtCodCEST.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCodCEST.TextChanged += new System.EventHandler(this.txtCodCEST_TextChanged);
            this.txtCodCEST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodCEST_KeyDown);
            this.txtCodCEST.Leave += new System.EventHandler(this.txtCodCEST_Leave);
            //
            // lblCest
            //
            this.lblCest.AutoSize = true;
            this.lblCest.Location = new System.Drawing.Point(12, 19);
            this.lblCest.Name = "lblCest";
            this.lblCest.Size = new System.Drawing.Size(43, 13);
            this.lblCest.TabIndex = 7;
            this.lblCest.Text = "Código:";
            //
            // btnProcuraCEST
            //
            this.btnProcuraCEST.Image = global::Draberix.Solus.Properties.Resources.BUSCAPEQ;
            this.btnProcuraCEST.Location = new System.Drawing.Point(88, 38);
            this.btnProcuraCEST.Name = "btnProcuraCEST";
            this.btnProcuraCEST.Size = new System.Drawing.Size(26, 24);
            this.btnProcuraCEST.TabIndex = 6;
            this.btnProcuraCEST.UseVisualStyleBackColor = true;
            this.btnProcuraCEST.Click += new System.EventHandler(this.btnProcuraCEST_Click);
            //
            // grpCfop
            //
            this.grpCfop.Controls.Add(this.lblCfopEntrada);
            this.grpCfop.Controls.Add(this.txtCfopEntrada);
            this.grpCfop.Controls.Add(this.btnCfopEntrada);
            this.grpCfop.Controls.Add(this.lblDescCfopEntrada);
            this.grpCfop.Controls.Add(this.label29);
            this.grpCfop.Controls.Add(this.txtCfop);
            this.grpCfop.Controls.Add(this.btnPesqCfop);
            this.grpCfop.Controls.Add(this.lblCfop);
            this.grpCfop.Location = new System.Drawing.Point(9, 7);
            this.grpCfop.Name = "grpCfop";
            this.grpCfop.Size = new System.Drawing.Size(687, 81);
            this.grpCfop.TabIndex = 0;
            this.grpCfop.TabStop = false;
            this.grpCfop.Text = "CFOP";
            //
            // lblCfopEntrada
            //
            this.lblCfopEntrada.AutoSize = true;
            this.lblCfopEntrada.Location = new System.Drawing.Point(354, 21);
            this.lblCfopEntrada.Name = "lblCfopEntrada";
            this.lblCfopEntrada.Size = new System.Drawing.Size(116, 13);
            this.lblCfopEntrada.TabIndex = 4;
            this.lblCfopEntrada.Text = "Operações de Compra:";
            //
            // txtCfopEntrada
            //
            this.txtCfopEntrada.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 465);
            this.txtCfopEntrada.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCfopEntrada.AutoFormat = false;
            this.txtCfopEntrada.AutoSelectNextControl = false;
            this.txtCfopEntrada.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtCfopEntrada.DestacaValorNegativo = false;
            this.txtCfopEntrada.Location = new System.Drawing.Point(354, 41);
            this.txtCfopEntrada.Name = "txtCfopEntrada";
            this.txtCfopEntrada.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCfopEntrada.Size = new System.Drawing.Size(67, 20);
            this.txtCfopEntrada.TabIndex = 5;
            this.txtCfopEntrada.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCfopEntrada.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCfopEntrada.TextChanged += new System.EventHandler(this.txtCfopEntrada_TextChanged);
            this.txtCfopEntrada.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCfopEntrada_KeyDown);
            this.txtCfopEntrada.Leave += new System.EventHandler(this.txtCfopEntrada_Leave);
            //
            // btnCfopEntrada
            //
            this.btnCfopEntrada.Image = ((System.Drawing.Image)(resources.GetObject("btnCfopEntrada.Image")));
            this.btnCfopEntrada.Location = new System.Drawing.Point(428, 37);
            this.btnCfopEntrada.Name = "btnCfopEntrada";
            this.btnCfopEntrada.Size = new System.Drawing.Size(26, 24);
            this.btnCfopEntrada.TabIndex = 6;
            this.btnCfopEntrada.Text = "...";
            this.btnCfopEntrada.UseVisualStyleBackColor = true;
            this.btnCfopEntrada.Click += new System.EventHandler(this.btnCfopEntrada_Click);
            //
            // lblDescCfopEntrada
            //
            this.lblDescCfopEntrada.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescCfopEntrada.Location = new System.Drawing.Point(459, 43);
            this.lblDescCfopEntrada.Name = "lblDescCfopEntrada";
            this.lblDescCfopEntrada.Size = new System.Drawing.Size(215, 18);
            this.lblDescCfopEntrada.TabIndex = 7;
            //
            // label29
            //
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(12, 21);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(111, 13);
            this.label29.TabIndex = 0;
            this.label29.Text = "Operações de Venda:";
            //
            // txtCfop
            //
            this.txtCfop.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 474);
            this.txtCfop.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCfop.AutoFormat = false;
            this.txtCfop.AutoSelectNextControl = false;
            this.txtCfop.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtCfop.DestacaValorNegativo = false;
            this.txtCfop.Location = new System.Drawing.Point(12, 40);
            this.txtCfop.Name = "txtCfop";
            this.txtCfop.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCfop.Size = new System.Drawing.Size(67, 20);
            this.txtCfop.TabIndex = 1;
            this.txtCfop.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCfop.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCfop.TextChanged += new System.EventHandler(this.txtCfop_TextChanged);
            this.txtCfop.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCfop_KeyDown);
            this.txtCfop.Leave += new System.EventHandler(this.txtCfop_Leave);
            //
            // btnPesqCfop
            //
            this.btnPesqCfop.Image = ((System.Drawing.Image)(resources.GetObject("btnPesqCfop.Image")));
            this.btnPesqCfop.Location = new System.Drawing.Point(88, 36);
            this.btnPesqCfop.Name = "btnPesqCfop";
            this.btnPesqCfop.Size = new System.Drawing.Size(26, 24);
            this.btnPesqCfop.TabIndex = 2;
            this.btnPesqCfop.Text = "...";
            this.btnPesqCfop.UseVisualStyleBackColor = true;
            this.btnPesqCfop.Click += new System.EventHandler(this.btnPesqCfop_Click);
            //
            // lblCfop
            //
            this.lblCfop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCfop.Location = new System.Drawing.Point(119, 42);
            this.lblCfop.Name = "lblCfop";
            this.lblCfop.Size = new System.Drawing.Size(215, 18);
            this.lblCfop.TabIndex = 3;
            //
            // grpNcm
            //
            this.grpNcm.Controls.Add(this.lblDescricaoNCM);
            this.grpNcm.Controls.Add(this.label70);
            this.grpNcm.Controls.Add(this.txtExIpi);
            this.grpNcm.Controls.Add(this.btnProcuraNCM);
            this.grpNcm.Controls.Add(this.txtCodNCM);
            this.grpNcm.Controls.Add(this.lblExIpi);
            this.grpNcm.Location = new System.Drawing.Point(9, 94);
            this.grpNcm.Name = "grpNcm";
            this.grpNcm.Size = new System.Drawing.Size(687, 79);
            this.grpNcm.TabIndex = 1;
            this.grpNcm.TabStop = false;
            this.grpNcm.Text = "NCM";
            //
            // lblDescricaoNCM
            //
            this.lblDescricaoNCM.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescricaoNCM.Location = new System.Drawing.Point(119, 40);
            this.lblDescricaoNCM.Name = "lblDescricaoNCM";
            this.lblDescricaoNCM.Size = new System.Drawing.Size(375, 20);
            this.lblDescricaoNCM.TabIndex = 3;
            this.lblDescricaoNCM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label70
            //
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(12, 24);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(43, 13);
            this.label70.TabIndex = 0;
            this.label70.Text = "Código:";
            //
            // txtExIpi
            //
            this.txtExIpi.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 487);
            this.txtExIpi.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtExIpi.AutoFormat = false;
            this.txtExIpi.DestacaValorNegativo = false;
            this.txtExIpi.Location = new System.Drawing.Point(633, 34);
            this.txtExIpi.MaxLength = 3;
            this.txtExIpi.Name = "txtExIpi";
            this.txtExIpi.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtExIpi.Size = new System.Drawing.Size(41, 20);
            this.txtExIpi.TabIndex = 5;
            this.txtExIpi.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // btnProcuraNCM
            //
            this.btnProcuraNCM.Image = global::Draberix.Solus.Properties.Resources.BUSCAPEQ;
            this.btnProcuraNCM.Location = new System.Drawing.Point(88, 37);
            this.btnProcuraNCM.Name = "btnProcuraNCM";
            this.btnProcuraNCM.Size = new System.Drawing.Size(26, 24);
            this.btnProcuraNCM.TabIndex = 2;
            this.btnProcuraNCM.UseVisualStyleBackColor = true;
            this.btnProcuraNCM.Click += new System.EventHandler(this.btnProcuraNCM_Click);
            //
            // txtCodNCM
            //
            this.txtCodNCM.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 492);
            this.txtCodNCM.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodNCM.AutoFormat = false;
            this.txtCodNCM.AutoSelectNextControl = false;
            this.txtCodNCM.DestacaValorNegativo = false;
            this.txtCodNCM.Location = new System.Drawing.Point(12, 40);
            this.txtCodNCM.MaxLength = 20;
            this.txtCodNCM.Name = "txtCodNCM";
            this.txtCodNCM.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtCodNCM.Size = new System.Drawing.Size(68, 20);
            this.txtCodNCM.TabIndex = 1;
            this.txtCodNCM.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtCodNCM.TextChanged += new System.EventHandler(this.txtCodNCM_TextChanged);
            this.txtCodNCM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodNCM_KeyDown);
            this.txtCodNCM.Leave += new System.EventHandler(this.txtCodNCM_Leave);
            //
            // lblExIpi
            //
            this.lblExIpi.AutoSize = true;
            this.lblExIpi.Location = new System.Drawing.Point(526, 37);
            this.lblExIpi.Name = "lblExIpi";
            this.lblExIpi.Size = new System.Drawing.Size(103, 13);
            this.lblExIpi.TabIndex = 4;
            this.lblExIpi.Text = "Código de Exceção:";
            //
            // grpAliquota
            //
            this.grpAliquota.Controls.Add(this.lblIpi);
            this.grpAliquota.Controls.Add(this.txtIPI);
            this.grpAliquota.Controls.Add(this.btnIpi);
            this.grpAliquota.Controls.Add(this.label36);
            this.grpAliquota.Location = new System.Drawing.Point(9, 321);
            this.grpAliquota.Name = "grpAliquota";
            this.grpAliquota.Size = new System.Drawing.Size(687, 73);
            this.grpAliquota.TabIndex = 2;
            this.grpAliquota.TabStop = false;
            this.grpAliquota.Text = "IPI";
            //
            // lblIpi
            //
            this.lblIpi.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIpi.Location = new System.Drawing.Point(119, 41);
            this.lblIpi.Name = "lblIpi";
            this.lblIpi.Size = new System.Drawing.Size(549, 18);
            this.lblIpi.TabIndex = 3;
            //
            // txtIPI
            //
            this.txtIPI.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 500);
            this.txtIPI.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIPI.AutoFormat = false;
            this.txtIPI.AutoSelectNextControl = false;
            this.txtIPI.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtIPI.DestacaValorNegativo = false;
            this.txtIPI.Location = new System.Drawing.Point(12, 39);
            this.txtIPI.Name = "txtIPI";
            this.txtIPI.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtIPI.Size = new System.Drawing.Size(68, 20);
            this.txtIPI.TabIndex = 1;
            this.txtIPI.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtIPI.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtIPI.TextChanged += new System.EventHandler(this.txtIPI_TextChanged);
            this.txtIPI.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIPI_KeyDown);
            this.txtIPI.Leave += new System.EventHandler(this.txtIPI_Leave);
            //
            // btnIpi
            //
            this.btnIpi.Image = ((System.Drawing.Image)(resources.GetObject("btnIpi.Image")));
            this.btnIpi.Location = new System.Drawing.Point(88, 35);
            this.btnIpi.Name = "btnIpi";
            this.btnIpi.Size = new System.Drawing.Size(26, 24);
            this.btnIpi.TabIndex = 2;
            this.btnIpi.UseVisualStyleBackColor = true;
            this.btnIpi.Click += new System.EventHandler(this.btnIpi_Click);
            //
            // label36
            //
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(15, 23);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(43, 13);
            this.label36.TabIndex = 0;
            this.label36.Text = "Código:";
            //
            // tabTribICMS
            //
            this.tabTribICMS.Controls.Add(this.pnlTributacao);
            this.tabTribICMS.Location = new System.Drawing.Point(4, 22);
            this.tabTribICMS.Name = "tabTribICMS";
            this.tabTribICMS.Padding = new System.Windows.Forms.Padding(3);
            this.tabTribICMS.Size = new System.Drawing.Size(713, 403);
            this.tabTribICMS.TabIndex = 2;
            this.tabTribICMS.Text = "ICMS";
            this.tabTribICMS.UseVisualStyleBackColor = true;
            //
            // pnlTributacao
            //
            this.pnlTributacao.BackColor = System.Drawing.Color.Transparent;
            this.pnlTributacao.Controls.Add(this.label79);
            this.pnlTributacao.Controls.Add(this.txtFCPST);
            this.pnlTributacao.Controls.Add(this.lblFCPST);
            this.pnlTributacao.Controls.Add(this.label76);
            this.pnlTributacao.Controls.Add(this.txtFCP);
            this.pnlTributacao.Controls.Add(this.lblFCP);
            this.pnlTributacao.Controls.Add(this.label78);
            this.pnlTributacao.Controls.Add(this.txtPercDesonecaraoIcms);
            this.pnlTributacao.Controls.Add(this.lblPercDeson);
            this.pnlTributacao.Controls.Add(this.cmbMotDesonIcms);
            this.pnlTributacao.Controls.Add(this.lblMotivoDesonIcms);
            this.pnlTributacao.Controls.Add(this.cmbModalidadeBCIcmsST);
            this.pnlTributacao.Controls.Add(this.lblModBCIcmsST);
            this.pnlTributacao.Controls.Add(this.lblModBCIcms);
            this.pnlTributacao.Controls.Add(this.cmbModBCIcms);
            this.pnlTributacao.Controls.Add(this.lblOCodCSOSN);
            this.pnlTributacao.Controls.Add(this.lblOTrib);
            this.pnlTributacao.Controls.Add(this.gbST);
            this.pnlTributacao.Controls.Add(this.chkDiferimentoICMS);
            this.pnlTributacao.Controls.Add(this.label74);
            this.pnlTributacao.Controls.Add(this.label28);
            this.pnlTributacao.Controls.Add(this.label24);
            this.pnlTributacao.Controls.Add(this.grpICMS);
            this.pnlTributacao.Controls.Add(this.lblCodCSOSN);
            this.pnlTributacao.Controls.Add(this.btnPesqCSOSN);
            this.pnlTributacao.Controls.Add(this.label34);
            this.pnlTributacao.Controls.Add(this.txtCodCSOSN);
            this.pnlTributacao.Controls.Add(this.txtReducao);
            this.pnlTributacao.Controls.Add(this.lblDescCSOSN);
            this.pnlTributacao.Controls.Add(this.label35);
            this.pnlTributacao.Controls.Add(this.lblTrib);
            this.pnlTributacao.Controls.Add(this.lblTributacao);
            this.pnlTributacao.Controls.Add(this.txtTributacao);
            this.pnlTributacao.Controls.Add(this.label65);
            this.pnlTributacao.Controls.Add(this.label66);
            this.pnlTributacao.Controls.Add(this.txtCodGrupoFiscal);
            this.pnlTributacao.Controls.Add(this.btnTributacao);
            this.pnlTributacao.Controls.Add(this.txtIcmsCredito);
            this.pnlTributacao.Location = new System.Drawing.Point(3, 3);
            this.pnlTributacao.Name = "pnlTributacao";
            this.pnlTributacao.Size = new System.Drawing.Size(707, 397);
            this.pnlTributacao.TabIndex = 0;
            //
            // label79
            //
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(675, 359);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(21, 13);
            this.label79.TabIndex = 45;
            this.label79.Text = "(%)";
            //
            // txtFCPST
            //
            this.txtFCPST.AmountOfDecimals = 4;
            this.txtFCPST.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 514);
            this.txtFCPST.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.txtFCPST.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Double_2Decimal_3Digits;
            this.txtFCPST.DestacaValorNegativo = false;
            this.txtFCPST.ForeColor = System.Drawing.Color.Black;
            this.txtFCPST.Location = new System.Drawing.Point(588, 356);
            this.txtFCPST.MaxLength = 20;
            this.txtFCPST.Name = "txtFCPST";
            this.txtFCPST.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtFCPST.Size = new System.Drawing.Size(83, 20);
            this.txtFCPST.TabIndex = 44;
            this.txtFCPST.Text = "0,0000";
            this.txtFCPST.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtFCPST.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // lblFCPST
            //
            this.lblFCPST.AutoSize = true;
            this.lblFCPST.Location = new System.Drawing.Point(391, 359);
            this.lblFCPST.Name = "lblFCPST";
            this.lblFCPST.Size = new System.Drawing.Size(198, 13);
            this.lblFCPST.TabIndex = 43;
            this.lblFCPST.Text = "Percentual Fundo Combate Pobreza ST:";
            //
            // label76
            //
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(675, 333);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(21, 13);
            this.label76.TabIndex = 42;
            this.label76.Text = "(%)";
            //
            // txtFCP
            //
            this.txtFCP.AmountOfDecimals = 4;
            this.txtFCP.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 524);
            this.txtFCP.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.txtFCP.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Double_2Decimal_3Digits;
            this.txtFCP.DestacaValorNegativo = false;
            this.txtFCP.ForeColor = System.Drawing.Color.Black;
            this.txtFCP.Location = new System.Drawing.Point(588, 330);
            this.txtFCP.MaxLength = 20;
            this.txtFCP.Name = "txtFCP";
            this.txtFCP.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtFCP.Size = new System.Drawing.Size(83, 20);
            this.txtFCP.TabIndex = 41;
            this.txtFCP.Text = "0,0000";
            this.txtFCP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtFCP.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // lblFCP
            //
            this.lblFCP.AutoSize = true;
            this.lblFCP.Location = new System.Drawing.Point(391, 333);
            this.lblFCP.Name = "lblFCP";
            this.lblFCP.Size = new System.Drawing.Size(181, 13);
            this.lblFCP.TabIndex = 40;
            this.lblFCP.Text = "Percentual Fundo Combate Pobreza:";
            //
            // label78
            //
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(676, 307);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(21, 13);
            this.label78.TabIndex = 39;
            this.label78.Text = "(%)";
            //
            // txtPercDesonecaraoIcms
            //
            this.txtPercDesonecaraoIcms.AmountOfDecimals = 4;
            this.txtPercDesonecaraoIcms.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 532);
            this.txtPercDesonecaraoIcms.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.txtPercDesonecaraoIcms.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Double_2Decimal_3Digits;
            this.txtPercDesonecaraoIcms.DestacaValorNegativo = false;
            this.txtPercDesonecaraoIcms.ForeColor = System.Drawing.Color.Black;
            this.txtPercDesonecaraoIcms.Location = new System.Drawing.Point(588, 304);
            this.txtPercDesonecaraoIcms.MaxLength = 20;
            this.txtPercDesonecaraoIcms.Name = "txtPercDesonecaraoIcms";
            this.txtPercDesonecaraoIcms.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtPercDesonecaraoIcms.Size = new System.Drawing.Size(83, 20);
            this.txtPercDesonecaraoIcms.TabIndex = 38;
            this.txtPercDesonecaraoIcms.Text = "0,0000";
            this.txtPercDesonecaraoIcms.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPercDesonecaraoIcms.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // lblPercDeson
            //
            this.lblPercDeson.AutoSize = true;
            this.lblPercDeson.Location = new System.Drawing.Point(392, 307);
            this.lblPercDeson.Name = "lblPercDeson";
            this.lblPercDeson.Size = new System.Drawing.Size(144, 13);
            this.lblPercDeson.TabIndex = 37;
            this.lblPercDeson.Text = "Percentual de desoneração: ";
            //
            // cmbMotDesonIcms
            //
            this.cmbMotDesonIcms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMotDesonIcms.DropDownWidth = 400;
            this.cmbMotDesonIcms.FormattingEnabled = true;
            this.cmbMotDesonIcms.Items.AddRange(new object[] {
            "(Selecione o motivo quando aplicável)",
            "01=Táxi",
            "02=Deficiente Físico *** Eliminado***",
            "03=Produtor Agropecuário",
            "04=Frotista/Locadora",
            "05=Diplomático/Consular",
            "06=Utilitários e Motocicletas da Amazônia Ocidental e Áreas de Livre Comércio",
            "07=SUFRAMA",
            "08=Venda a Órgão Público",
            "09=Outros",
            "10=Deficiente Condutor",
            "11=Deficiente Não Condutor",
            "12=Órgão de fomento e desenvolvimento agropecuário"});
            this.cmbMotDesonIcms.Location = new System.Drawing.Point(577, 274);
            this.cmbMotDesonIcms.Name = "cmbMotDesonIcms";
            this.cmbMotDesonIcms.Size = new System.Drawing.Size(121, 21);
            this.cmbMotDesonIcms.TabIndex = 36;
            //
            // lblMotivoDesonIcms
            //
            this.lblMotivoDesonIcms.AutoSize = true;
            this.lblMotivoDesonIcms.Location = new System.Drawing.Point(392, 280);
            this.lblMotivoDesonIcms.Name = "lblMotivoDesonIcms";
            this.lblMotivoDesonIcms.Size = new System.Drawing.Size(125, 13);
            this.lblMotivoDesonIcms.TabIndex = 35;
            this.lblMotivoDesonIcms.Text = "Motivo de desoneração: ";
            //
            // cmbModalidadeBCIcmsST
            //
            this.cmbModalidadeBCIcmsST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModalidadeBCIcmsST.DropDownWidth = 190;
            this.cmbModalidadeBCIcmsST.FormattingEnabled = true;
            this.cmbModalidadeBCIcmsST.Items.AddRange(new object[] {
            "(Selecione quando aplicável)",
            "0 - Preço tabelado ou máximo sugerido",
            "1 - Lista Negativa (valor)",
            "2 - Lista Positiva (valor)",
            "3 - Lista Neutra (valor)",
            "4 - Margem valor agregado (%)",
            "5 - Pauta (valor)"});
            this.cmbModalidadeBCIcmsST.Location = new System.Drawing.Point(577, 242);
            this.cmbModalidadeBCIcmsST.Name = "cmbModalidadeBCIcmsST";
            this.cmbModalidadeBCIcmsST.Size = new System.Drawing.Size(121, 21);
            this.cmbModalidadeBCIcmsST.TabIndex = 34;
            //
            // lblModBCIcmsST
            //
            this.lblModBCIcmsST.AutoSize = true;
            this.lblModBCIcmsST.Location = new System.Drawing.Point(392, 249);
            this.lblModBCIcmsST.Name = "lblModBCIcmsST";
            this.lblModBCIcmsST.Size = new System.Drawing.Size(179, 13);
            this.lblModBCIcmsST.TabIndex = 33;
            this.lblModBCIcmsST.Text = "Modalidade da Base de cálculo ST: ";
            //
            // lblModBCIcms
            //
            this.lblModBCIcms.AutoSize = true;
            this.lblModBCIcms.Location = new System.Drawing.Point(392, 214);
            this.lblModBCIcms.Name = "lblModBCIcms";
            this.lblModBCIcms.Size = new System.Drawing.Size(162, 13);
            this.lblModBCIcms.TabIndex = 32;
            this.lblModBCIcms.Text = "Modalidade da Base de cálculo: ";
            //
            // cmbModBCIcms
            //
            this.cmbModBCIcms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModBCIcms.DropDownWidth = 190;
            this.cmbModBCIcms.FormattingEnabled = true;
            this.cmbModBCIcms.Items.AddRange(new object[] {
            "(Selecione quando aplicável)",
            "0 - Margem valor agregado (%)",
            "1 - Pauta (Valor)",
            "2 - Preço tabelado máximo (valor)",
            "3 - Valor da operação"});
            this.cmbModBCIcms.Location = new System.Drawing.Point(576, 206);
            this.cmbModBCIcms.Name = "cmbModBCIcms";
            this.cmbModBCIcms.Size = new System.Drawing.Size(121, 21);
            this.cmbModBCIcms.TabIndex = 31;
            //
            // lblOCodCSOSN
            //
            this.lblOCodCSOSN.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblOCodCSOSN.Location = new System.Drawing.Point(123, 82);
            this.lblOCodCSOSN.Name = "lblOCodCSOSN";
            this.lblOCodCSOSN.Size = new System.Drawing.Size(21, 21);
            this.lblOCodCSOSN.TabIndex = 30;
            this.lblOCodCSOSN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblOTrib
            //
            this.lblOTrib.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblOTrib.Location = new System.Drawing.Point(123, 32);
            this.lblOTrib.Name = "lblOTrib";
            this.lblOTrib.Size = new System.Drawing.Size(21, 21);
            this.lblOTrib.TabIndex = 29;
            this.lblOTrib.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // gbST
            //
            this.gbST.Controls.Add(this.txtReducaoST);
            this.gbST.Controls.Add(this.label72);
            this.gbST.Controls.Add(this.label73);
            this.gbST.Controls.Add(this.label64);
            this.gbST.Controls.Add(this.label68);
            this.gbST.Controls.Add(this.txtPercSubTribMVA);
            this.gbST.Controls.Add(this.label71);
            this.gbST.Controls.Add(this.txtPercAliqSubTribNF);
            this.gbST.Controls.Add(this.label53);
            this.gbST.Controls.Add(this.label63);
            this.gbST.Controls.Add(this.cbTipoSubTrib);
            this.gbST.Location = new System.Drawing.Point(16, 113);
            this.gbST.Name = "gbST";
            this.gbST.Size = new System.Drawing.Size(366, 114);
            this.gbST.TabIndex = 28;
            this.gbST.TabStop = false;
            this.gbST.Text = "Substituição Tributária";
            //
            // txtReducaoST
            //
            this.txtReducaoST.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 600);
            this.txtReducaoST.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtReducaoST.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Double_2Decimal_3Digits;
            this.txtReducaoST.DestacaValorNegativo = false;
            this.txtReducaoST.ForeColor = System.Drawing.Color.Black;
            this.txtReducaoST.Location = new System.Drawing.Point(75, 50);
            this.txtReducaoST.Name = "txtReducaoST";
            this.txtReducaoST.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtReducaoST.Size = new System.Drawing.Size(83, 20);
            this.txtReducaoST.TabIndex = 30;
            this.txtReducaoST.Text = "0,00";
            this.txtReducaoST.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtReducaoST.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // label72
            //
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(6, 55);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(71, 13);
            this.label72.TabIndex = 29;
            this.label72.Text = "Redução BC:";
            //
            // label73
            //
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(158, 55);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(21, 13);
            this.label73.TabIndex = 31;
            this.label73.Text = "(%)";
            //
            // label64
            //
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(6, 25);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(33, 13);
            this.label64.TabIndex = 12;
            this.label64.Text = "MVA:";
            //
            // label68
            //
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(185, 25);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(67, 13);
            this.label68.TabIndex = 14;
            this.label68.Text = "Alíquota NF:";
            //
            // txtPercSubTribMVA
            //
            this.txtPercSubTribMVA.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 615);
            this.txtPercSubTribMVA.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPercSubTribMVA.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Double_2Decimal_3Digits;
            this.txtPercSubTribMVA.DestacaValorNegativo = false;
            this.txtPercSubTribMVA.ForeColor = System.Drawing.Color.Black;
            this.txtPercSubTribMVA.Location = new System.Drawing.Point(75, 22);
            this.txtPercSubTribMVA.Name = "txtPercSubTribMVA";
            this.txtPercSubTribMVA.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtPercSubTribMVA.Size = new System.Drawing.Size(83, 20);
            this.txtPercSubTribMVA.TabIndex = 13;
            this.txtPercSubTribMVA.Text = "0,00";
            this.txtPercSubTribMVA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPercSubTribMVA.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // label71
            //
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(337, 25);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(21, 13);
            this.label71.TabIndex = 21;
            this.label71.Text = "(%)";
            //
            // txtPercAliqSubTribNF
            //
            this.txtPercAliqSubTribNF.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 623);
            this.txtPercAliqSubTribNF.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPercAliqSubTribNF.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Double_2Decimal_3Digits;
            this.txtPercAliqSubTribNF.DestacaValorNegativo = false;
            this.txtPercAliqSubTribNF.ForeColor = System.Drawing.Color.Black;
            this.txtPercAliqSubTribNF.Location = new System.Drawing.Point(254, 22);
            this.txtPercAliqSubTribNF.Name = "txtPercAliqSubTribNF";
            this.txtPercAliqSubTribNF.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtPercAliqSubTribNF.Size = new System.Drawing.Size(83, 20);
            this.txtPercAliqSubTribNF.TabIndex = 15;
            this.txtPercAliqSubTribNF.Text = "0,00";
            this.txtPercAliqSubTribNF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPercAliqSubTribNF.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // label53
            //
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(158, 25);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(21, 13);
            this.label53.TabIndex = 20;
            this.label53.Text = "(%)";
            //
            // label63
            //
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(6, 86);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(31, 13);
            this.label63.TabIndex = 16;
            this.label63.Text = "Tipo:";
            //
            // cbTipoSubTrib
            //
            this.cbTipoSubTrib.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTipoSubTrib.FormattingEnabled = true;
            this.cbTipoSubTrib.Location = new System.Drawing.Point(75, 81);
            this.cbTipoSubTrib.Name = "cbTipoSubTrib";
            this.cbTipoSubTrib.SelectedColor = System.Drawing.SystemColors.Info;
            this.cbTipoSubTrib.Size = new System.Drawing.Size(105, 21);
            this.cbTipoSubTrib.TabIndex = 17;
            this.cbTipoSubTrib.UnSelectedColor = System.Drawing.SystemColors.Window;
            //
            // chkDiferimentoICMS
            //
            this.chkDiferimentoICMS.AutoSize = true;
            this.chkDiferimentoICMS.Location = new System.Drawing.Point(16, 350);
            this.chkDiferimentoICMS.Name = "chkDiferimentoICMS";
            this.chkDiferimentoICMS.Size = new System.Drawing.Size(320, 17);
            this.chkDiferimentoICMS.TabIndex = 27;
            this.chkDiferimentoICMS.Text = "Produto diferido de ICMS para Produtor Rural ou Agropecuário";
            this.chkDiferimentoICMS.UseVisualStyleBackColor = true;
            //
            // label74
            //
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(573, 152);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(21, 13);
            this.label74.TabIndex = 26;
            this.label74.Text = "(%)";
            //
            // label28
            //
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(573, 121);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(21, 13);
            this.label28.TabIndex = 18;
            this.label28.Text = "(%)";
            //
            // label24
            //
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(17, 67);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(47, 13);
            this.label24.TabIndex = 5;
            this.label24.Text = "CSOSN:";
            //
            // grpICMS
            //
            this.grpICMS.Controls.Add(this.btnPesqAliqProduto);
            this.grpICMS.Controls.Add(this.btnEcf);
            this.grpICMS.Controls.Add(this.lblAliqProduto);
            this.grpICMS.Controls.Add(this.txtAliqProduto);
            this.grpICMS.Controls.Add(this.btnNf);
            this.grpICMS.Controls.Add(this.label67);
            this.grpICMS.Controls.Add(this.lblEcf);
            this.grpICMS.Controls.Add(this.lblNf);
            this.grpICMS.Controls.Add(this.txtECF);
            this.grpICMS.Controls.Add(this.txtNF);
            this.grpICMS.Controls.Add(this.label32);
            this.grpICMS.Controls.Add(this.label33);
            this.grpICMS.Location = new System.Drawing.Point(16, 233);
            this.grpICMS.Name = "grpICMS";
            this.grpICMS.Size = new System.Drawing.Size(366, 111);
            this.grpICMS.TabIndex = 25;
            this.grpICMS.TabStop = false;
            this.grpICMS.Text = "Alíquotas";
            //
            // btnPesqAliqProduto
            //
            this.btnPesqAliqProduto.Image = ((System.Drawing.Image)(resources.GetObject("btnPesqAliqProduto.Image")));
            this.btnPesqAliqProduto.Location = new System.Drawing.Point(106, 17);
            this.btnPesqAliqProduto.Name = "btnPesqAliqProduto";
            this.btnPesqAliqProduto.Size = new System.Drawing.Size(26, 23);
            this.btnPesqAliqProduto.TabIndex = 2;
            this.btnPesqAliqProduto.UseVisualStyleBackColor = true;
            this.btnPesqAliqProduto.Click += new System.EventHandler(this.btnPesqAliqProduto_Click);
            //
            // btnEcf
            //
            this.btnEcf.Image = ((System.Drawing.Image)(resources.GetObject("btnEcf.Image")));
            this.btnEcf.Location = new System.Drawing.Point(106, 73);
            this.btnEcf.Name = "btnEcf";
            this.btnEcf.Size = new System.Drawing.Size(26, 23);
            this.btnEcf.TabIndex = 10;
            this.btnEcf.UseVisualStyleBackColor = true;
            this.btnEcf.Click += new System.EventHandler(this.btnEcf_Click);
            //
            // lblAliqProduto
            //
            this.lblAliqProduto.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAliqProduto.Location = new System.Drawing.Point(138, 23);
            this.lblAliqProduto.Name = "lblAliqProduto";
            this.lblAliqProduto.Size = new System.Drawing.Size(208, 17);
            this.lblAliqProduto.TabIndex = 3;
            //
            // txtAliqProduto
            //
            this.txtAliqProduto.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 665);
            this.txtAliqProduto.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtAliqProduto.AutoFormat = false;
            this.txtAliqProduto.AutoSelectNextControl = false;
            this.txtAliqProduto.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
        }
	}
}
