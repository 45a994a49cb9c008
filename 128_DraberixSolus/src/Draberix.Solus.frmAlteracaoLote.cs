/*
 * Builds a two-tab form: a product list, and checkbox-paired fields to change in bulk.
 */
using Draberix.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Draberix.Solus {
    public partial class frmAlteracaoLote : Form {
        /// <summary>
        /// Inputs start disabled; three-state checkboxes start indeterminate and toggle through
        /// cb_Click.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAlteracaoLote));
            this.tcAlteracaoLote = new TabControl();
            this.tbProdutos = new TabPage();
            this.btnEtiqLote = new Button();
            this.chkProdInativo = new CheckBox();
            this.lstProdutos = new Draberix.Controls.talsatorListview();
            this.btnRemover = new Button();
            this.btnAdicionar = new Button();
            this.tbDados = new TabPage();
            this.pnCliente = new Panel();
            this.pnDadosAlteracao = new Panel();
            this.cbSeparaUnidades = new CheckBox();
            this.txtFCPST = new talsatorTextBox(this.components);
            this.txtFCP = new talsatorTextBox(this.components);
            this.chkFCPST = new CheckBox();
            this.chkFCP = new CheckBox();
            this.txtMargemBruta = new talsatorTextBox(this.components);
            this.cbMargemBruta = new CheckBox();
            this.lblDescricaoCest = new Label();
            this.btnPesquisaCest = new Button();
            this.txtCodCest = new talsatorTextBox(this.components);
            this.chkCodCest = new CheckBox();
            this.lblImpRemota = new Label();
            this.btnImpRemota = new Button();
            this.txtImpRemota = new talsatorTextBox(this.components);
            this.chkImpRemota = new CheckBox();
            this.txtCreditoIcms = new talsatorTextBox(this.components);
            this.cbCreditoIcms = new CheckBox();
            this.txtTaxaServico = new talsatorTextBox(this.components);
            this.cbTaxaServico = new CheckBox();
            this.txtPercRedBCIcms = new talsatorTextBox(this.components);
            this.cbRedBCIcms = new CheckBox();
            this.grpST = new GroupBox();
            this.cbRedBCST = new CheckBox();
            this.txtPercRedBCST = new talsatorTextBox(this.components);
            this.txtTipoSubTrib = new talsatorTextBox(this.components);
            this.cbSubTribMVA = new CheckBox();
            this.txtPercMVA = new talsatorTextBox(this.components);
            this.cbSubTribNF = new CheckBox();
            this.txtPercSubTribNF = new talsatorTextBox(this.components);
            this.cbTipoSubtrib = new CheckBox();
            this.txtComissao = new talsatorTextBox(this.components);
            this.chkComissao = new CheckBox();
            this.chkDifereICMS = new CheckBox();
            this.txtExcNcm = new talsatorTextBox(this.components);
            this.chkExcNcm = new CheckBox();
            this.txtCfopEntrada = new talsatorTextBox(this.components);
            this.chkCfopEntrada = new CheckBox();
            this.grpCofins = new GroupBox();
            this.txtIdBaseCalcCredCofins = new talsatorTextBox(this.components);
            this.txtPercCofinsCompra = new talsatorTextBox(this.components);
            this.chkPercCofinsCompra = new CheckBox();
            this.chkCstCofinsCompra = new CheckBox();
            this.txtCstCofinsCodCompra = new talsatorTextBox(this.components);
            this.lblCstCofinsDescricaoCompra = new Label();
            this.btnPesqCstCofinsCompra = new Button();
            this.txtPercCofins = new talsatorTextBox(this.components);
            this.chkCstCofinsVenda = new CheckBox();
            this.chkPercCofins = new CheckBox();
            this.txtCstCofinsCodVenda = new talsatorTextBox(this.components);
            this.btnNaturezaReceitaCofins = new Button();
            this.lblCstCofinsDescricaoVenda = new Label();
            this.lblDescNaturezaReceitaCofins = new Label();
            this.btnPesqCstCofinsVenda = new Button();
            this.txtIdNaturezaReceitaCofins = new talsatorTextBox(this.components);
            this.cbTipoCofins = new CheckBox();
            this.btnTipoCredApurCofins = new Button();
            this.txtCodTipoCofins = new talsatorTextBox(this.components);
            this.lblDescTipoCredApurCofins = new Label();
            this.btnPesqTipoCofins = new Button();
            this.txtIdTipoCredApurCofins = new talsatorTextBox(this.components);
            this.lblDescTipoCofins = new Label();
            this.btnBaseCalcCredCofins = new Button();
            this.chkBaseCalcCredCofins = new CheckBox();
            this.lblDescBaseCalcCredCofins = new Label();
            this.chkTipoCredApurCofins = new CheckBox();
            this.chkNaturezaReceitaCofins = new CheckBox();
            this.grpPis = new GroupBox();
            this.txtPercPisCompra = new talsatorTextBox(this.components);
            this.chkPercPisCompra = new CheckBox();
            this.chkCstPisCompra = new CheckBox();
            this.txtCstPisCodCompra = new talsatorTextBox(this.components);
            this.btnPesqCstPisCompra = new Button();
            this.lblCstPisDescricaoCompra = new Label();
            this.txtPercPis = new talsatorTextBox(this.components);
            this.chkPercPis = new CheckBox();
            this.btnNaturezaReceitaPis = new Button();
            this.lblDescNaturezaReceitaPis = new Label();
            this.txtIdNaturezaReceitaPis = new talsatorTextBox(this.components);
            this.btnTipoCredApurPis = new Button();
            this.lblDescTipoCredApurPis = new Label();
            this.txtIdTipoCredApurPis = new talsatorTextBox(this.components);
            this.btnBaseCalcCredPis = new Button();
            this.lblDescBaseCalcCredPis = new Label();
            this.txtIdBaseCalcCredPis = new talsatorTextBox(this.components);
            this.chkNaturezaReceitaPis = new CheckBox();
            this.chkTipoCredApurPis = new CheckBox();
            this.chkBaseCalcCredPis = new CheckBox();
            this.chkCstPisVenda = new CheckBox();
            this.txtCstPisCodVenda = new talsatorTextBox(this.components);
            this.btnPesqCstPisVenda = new Button();
            this.lblCstPisDescricaoVenda = new Label();
            this.cbTipoPis = new CheckBox();
            this.txtCodTipoPis = new talsatorTextBox(this.components);
            this.btnPesqTipoPis = new Button();
            this.lblDescTipoPis = new Label();
            this.lblDescTributacaoSimplesNacional = new Label();
            this.btnPesqTributacaoSimplesNacional = new Button();
            this.txtCodTributacaoSimplesNacional = new talsatorTextBox(this.components);
            this.cbTributacaoSimplesNacional = new CheckBox();
            this.lblDescricaoNCM = new Label();
            this.btnPesquisaNCM = new Button();
            this.txtCodNCM = new talsatorTextBox(this.components);
            this.chkCodNcm = new CheckBox();
            this.label5 = new Label();
            this.txtGrupoFiscal = new talsatorTextBox(this.components);
            this.cbCodGrupoFiscal = new CheckBox();
            this.lblAliquotaECF = new Label();
            this.btnAliquotaECF = new Button();
            this.txtCodAliquotaECF = new talsatorTextBox(this.components);
            this.cbAliquotaECF = new CheckBox();
            this.cbPedeReceita = new CheckBox();
            this.cbPedeNRSerie = new CheckBox();
            this.cbGeraProdAux = new CheckBox();
            this.txtCFOP = new talsatorTextBox(this.components);
            this.cbCFOP = new CheckBox();
            this.txtCorredor = new talsatorTextBox(this.components);
            this.cbCorredor = new CheckBox();
            this.txtMargemParam = new talsatorTextBox(this.components);
            this.cbMargemParam = new CheckBox();
            this.gbWeb = new GroupBox();
            this.cbVitrine = new CheckBox();
            this.cbPublicaWeb = new CheckBox();
            this.cbUtilizaPDA = new CheckBox();
            this.cbProdAux = new CheckBox();
            this.cbInativo = new CheckBox();
            this.cbCelular = new CheckBox();
            this.cbPegarPeso = new CheckBox();
            this.cbCombustivel = new CheckBox();
            this.cbImprimirEtiq = new CheckBox();
            this.cbServico = new CheckBox();
            this.cbPesavel = new CheckBox();
            this.lblDescTributacao = new Label();
            this.btnPesqTributacao = new Button();
            this.txtCodTributacao = new talsatorTextBox(this.components);
            this.cbTributacao = new CheckBox();
            this.lblDescIPI = new Label();
            this.btnPesqIPI = new Button();
            this.txtIPI = new talsatorTextBox(this.components);
            this.cbIPI = new CheckBox();
            this.lblDescAliq = new Label();
            this.btnPesqAliq = new Button();
            this.txtCodAliq = new talsatorTextBox(this.components);
            this.cbAliq = new CheckBox();
            this.lblDescAliqNF = new Label();
            this.btnPesqAliqNF = new Button();
            this.txtCodAliqNF = new talsatorTextBox(this.components);
            this.cbAliqNf = new CheckBox();
            this.lblDescFamilia = new Label();
            this.btnPesqFamilia = new Button();
            this.txtCodFamilia = new talsatorTextBox(this.components);
            this.cbFamilia = new CheckBox();
            this.lblDescSetorBalanca = new Label();
            this.btnPesqSetorBalanca = new Button();
            this.txtCodSetorBalanca = new talsatorTextBox(this.components);
            this.cbBalancaSetor = new CheckBox();
            this.lblDescTipoProduto = new Label();
            this.btnPesqTipoProduto = new Button();
            this.txtCodTipoProduto = new talsatorTextBox(this.components);
            this.cbTipoProduto = new CheckBox();
            this.lblDescUndCompra = new Label();
            this.btnPesqUndCompra = new Button();
            this.txtCodUndCompra = new talsatorTextBox(this.components);
            this.cbUndCompra = new CheckBox();
            this.lblDescUnidade = new Label();
            this.btnPesqUnidade = new Button();
            this.txtCodUnidade = new talsatorTextBox(this.components);
            this.cbUnidade = new CheckBox();
            this.lblDescSubGrupo = new Label();
            this.btnPesqSubGrupo = new Button();
            this.txtCodSubGrupo = new talsatorTextBox(this.components);
            this.cbSubGrupo = new CheckBox();
            this.lblDescGrupo = new Label();
            this.btnPesqGrupo = new Button();
            this.txtCodGrupo = new talsatorTextBox(this.components);
            this.cbGrupo = new CheckBox();
            this.lblDescrGenero = new Label();
            this.btnPesqGenero = new Button();
            this.txtCodGenero = new talsatorTextBox(this.components);
            this.cbGenero = new CheckBox();
            this.pnBotoes = new Panel();
            this.pbPercent = new ProgressBar();
            this.btnConfirmar = new Button();
            this.btnCancelar = new Button();
            this.tcAlteracaoLote.SuspendLayout();
            this.tbProdutos.SuspendLayout();
            this.tbDados.SuspendLayout();
            this.pnCliente.SuspendLayout();
            this.pnDadosAlteracao.SuspendLayout();
            this.grpST.SuspendLayout();
            this.grpCofins.SuspendLayout();
            this.grpPis.SuspendLayout();
            this.gbWeb.SuspendLayout();
            this.pnBotoes.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcAlteracaoLote
            // 
            this.tcAlteracaoLote.Controls.Add(this.tbProdutos);
            this.tcAlteracaoLote.Controls.Add(this.tbDados);
            this.tcAlteracaoLote.Location = new Point(0, 0);
            this.tcAlteracaoLote.Name = "tcAlteracaoLote";
            this.tcAlteracaoLote.SelectedIndex = 0;
            this.tcAlteracaoLote.Size = new System.Drawing.Size(797, 670);
            this.tcAlteracaoLote.TabIndex = 0;
            // 
            // tbProdutos
            // 
            this.tbProdutos.Controls.Add(this.btnEtiqLote);
            this.tbProdutos.Controls.Add(this.chkProdInativo);
            this.tbProdutos.Controls.Add(this.lstProdutos);
            this.tbProdutos.Controls.Add(this.btnRemover);
            this.tbProdutos.Controls.Add(this.btnAdicionar);
            this.tbProdutos.Location = new Point(4, 22);
            this.tbProdutos.Name = "tbProdutos";
            this.tbProdutos.Padding = new Padding(3);
            this.tbProdutos.Size = new System.Drawing.Size(789, 644);
            this.tbProdutos.TabIndex = 0;
            this.tbProdutos.Text = "Produtos";
            this.tbProdutos.UseVisualStyleBackColor = true;
            // 
            // btnEtiqLote
            // 
            this.btnEtiqLote.Location = new Point(3, 615);
            this.btnEtiqLote.Name = "btnEtiqLote";
            this.btnEtiqLote.Size = new System.Drawing.Size(106, 23);
            this.btnEtiqLote.TabIndex = 4;
            this.btnEtiqLote.Text = "Enviar para lote F8";
            this.btnEtiqLote.UseVisualStyleBackColor = true;
            this.btnEtiqLote.Click += new System.EventHandler(this.btnEtiqLote_Click);
            // 
            // chkProdInativo
            // 
            this.chkProdInativo.AutoSize = true;
            this.chkProdInativo.Checked = true;
            this.chkProdInativo.CheckState = CheckState.Checked;
            this.chkProdInativo.Location = new Point(458, 619);
            this.chkProdInativo.Name = "chkProdInativo";
            this.chkProdInativo.Size = new System.Drawing.Size(139, 17);
            this.chkProdInativo.TabIndex = 3;
            this.chkProdInativo.Text = "Alterar produtos inativos";
            this.chkProdInativo.UseVisualStyleBackColor = true;
            // 
            // lstProdutos
            // 
            this.lstProdutos.Dock = DockStyle.Top;
            this.lstProdutos.FullRowSelect = true;
            this.lstProdutos.HideSelection = false;
            this.lstProdutos.ItemAlternateBackColor = Color.FromArgb(232, 232, 232);
            this.lstProdutos.ItemBackColor = Color.FromArgb(190, 205, 213);
            this.lstProdutos.Location = new Point(3, 3);
            this.lstProdutos.Name = "lstProdutos";
            this.lstProdutos.OwnerDraw = true;
            this.lstProdutos.Size = new System.Drawing.Size(783, 606);
            this.lstProdutos.TabIndex = 0;
            this.lstProdutos.UseCompatibleStateImageBehavior = false;
            // 
            // btnRemover
            // 
            this.btnRemover.Location = new Point(697, 615);
            this.btnRemover.Name = "btnRemover";
            this.btnRemover.Size = new System.Drawing.Size(86, 23);
            this.btnRemover.TabIndex = 2;
            this.btnRemover.Text = "Remover F10";
            this.btnRemover.UseVisualStyleBackColor = true;
            this.btnRemover.Click += new System.EventHandler(this.btnRemover_Click);
            // 
            // btnAdicionar
            // 
            this.btnAdicionar.Location = new Point(605, 615);
            this.btnAdicionar.Name = "btnAdicionar";
            this.btnAdicionar.Size = new System.Drawing.Size(86, 23);
            this.btnAdicionar.TabIndex = 1;
            this.btnAdicionar.Text = "Adicionar F9";
            this.btnAdicionar.UseVisualStyleBackColor = true;
            this.btnAdicionar.Click += new System.EventHandler(this.btnAdicionar_Click);
            // 
            // tbDados
            // 
            this.tbDados.Controls.Add(this.pnCliente);
            this.tbDados.Location = new Point(4, 22);
            this.tbDados.Name = "tbDados";
            this.tbDados.Padding = new Padding(3);
            this.tbDados.Size = new System.Drawing.Size(789, 644);
            this.tbDados.TabIndex = 1;
            this.tbDados.Text = "Dados";
            this.tbDados.UseVisualStyleBackColor = true;
            // 
            // pnCliente
            // 
            this.pnCliente.BorderStyle = BorderStyle.Fixed3D;
            this.pnCliente.Controls.Add(this.pnDadosAlteracao);
            this.pnCliente.Dock = DockStyle.Fill;
            this.pnCliente.Location = new Point(3, 3);
            this.pnCliente.Name = "pnCliente";
            this.pnCliente.Size = new System.Drawing.Size(783, 638);
            this.pnCliente.TabIndex = 0;
            // 
            // pnDadosAlteracao
            // 
            this.pnDadosAlteracao.BorderStyle = BorderStyle.Fixed3D;
            this.pnDadosAlteracao.Controls.Add(this.cbSeparaUnidades);
            this.pnDadosAlteracao.Controls.Add(this.txtFCPST);
            this.pnDadosAlteracao.Controls.Add(this.txtFCP);
            this.pnDadosAlteracao.Controls.Add(this.chkFCPST);
            this.pnDadosAlteracao.Controls.Add(this.chkFCP);
            this.pnDadosAlteracao.Controls.Add(this.txtMargemBruta);
            this.pnDadosAlteracao.Controls.Add(this.cbMargemBruta);
            this.pnDadosAlteracao.Controls.Add(this.lblDescricaoCest);
            this.pnDadosAlteracao.Controls.Add(this.btnPesquisaCest);
            this.pnDadosAlteracao.Controls.Add(this.txtCodCest);
            this.pnDadosAlteracao.Controls.Add(this.chkCodCest);
            this.pnDadosAlteracao.Controls.Add(this.lblImpRemota);
            this.pnDadosAlteracao.Controls.Add(this.btnImpRemota);
            this.pnDadosAlteracao.Controls.Add(this.txtImpRemota);
            this.pnDadosAlteracao.Controls.Add(this.chkImpRemota);
            this.pnDadosAlteracao.Controls.Add(this.txtCreditoIcms);
            this.pnDadosAlteracao.Controls.Add(this.cbCreditoIcms);
            this.pnDadosAlteracao.Controls.Add(this.txtTaxaServico);
            this.pnDadosAlteracao.Controls.Add(this.cbTaxaServico);
            this.pnDadosAlteracao.Controls.Add(this.txtPercRedBCIcms);
            this.pnDadosAlteracao.Controls.Add(this.cbRedBCIcms);
            this.pnDadosAlteracao.Controls.Add(this.grpST);
            this.pnDadosAlteracao.Controls.Add(this.txtComissao);
            this.pnDadosAlteracao.Controls.Add(this.chkComissao);
            this.pnDadosAlteracao.Controls.Add(this.chkDifereICMS);
            this.pnDadosAlteracao.Controls.Add(this.txtExcNcm);
            this.pnDadosAlteracao.Controls.Add(this.chkExcNcm);
            this.pnDadosAlteracao.Controls.Add(this.txtCfopEntrada);
            this.pnDadosAlteracao.Controls.Add(this.chkCfopEntrada);
            this.pnDadosAlteracao.Controls.Add(this.grpCofins);
            this.pnDadosAlteracao.Controls.Add(this.grpPis);
            this.pnDadosAlteracao.Controls.Add(this.lblDescTributacaoSimplesNacional);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqTributacaoSimplesNacional);
            this.pnDadosAlteracao.Controls.Add(this.txtCodTributacaoSimplesNacional);
            this.pnDadosAlteracao.Controls.Add(this.cbTributacaoSimplesNacional);
            this.pnDadosAlteracao.Controls.Add(this.lblDescricaoNCM);
            this.pnDadosAlteracao.Controls.Add(this.btnPesquisaNCM);
            this.pnDadosAlteracao.Controls.Add(this.txtCodNCM);
            this.pnDadosAlteracao.Controls.Add(this.chkCodNcm);
            this.pnDadosAlteracao.Controls.Add(this.label5);
            this.pnDadosAlteracao.Controls.Add(this.txtGrupoFiscal);
            this.pnDadosAlteracao.Controls.Add(this.cbCodGrupoFiscal);
            this.pnDadosAlteracao.Controls.Add(this.lblAliquotaECF);
            this.pnDadosAlteracao.Controls.Add(this.btnAliquotaECF);
            this.pnDadosAlteracao.Controls.Add(this.txtCodAliquotaECF);
            this.pnDadosAlteracao.Controls.Add(this.cbAliquotaECF);
            this.pnDadosAlteracao.Controls.Add(this.cbPedeReceita);
            this.pnDadosAlteracao.Controls.Add(this.cbPedeNRSerie);
            this.pnDadosAlteracao.Controls.Add(this.cbGeraProdAux);
            this.pnDadosAlteracao.Controls.Add(this.txtCFOP);
            this.pnDadosAlteracao.Controls.Add(this.cbCFOP);
            this.pnDadosAlteracao.Controls.Add(this.txtCorredor);
            this.pnDadosAlteracao.Controls.Add(this.cbCorredor);
            this.pnDadosAlteracao.Controls.Add(this.txtMargemParam);
            this.pnDadosAlteracao.Controls.Add(this.cbMargemParam);
            this.pnDadosAlteracao.Controls.Add(this.gbWeb);
            this.pnDadosAlteracao.Controls.Add(this.cbUtilizaPDA);
            this.pnDadosAlteracao.Controls.Add(this.cbProdAux);
            this.pnDadosAlteracao.Controls.Add(this.cbInativo);
            this.pnDadosAlteracao.Controls.Add(this.cbCelular);
            this.pnDadosAlteracao.Controls.Add(this.cbPegarPeso);
            this.pnDadosAlteracao.Controls.Add(this.cbCombustivel);
            this.pnDadosAlteracao.Controls.Add(this.cbImprimirEtiq);
            this.pnDadosAlteracao.Controls.Add(this.cbServico);
            this.pnDadosAlteracao.Controls.Add(this.cbPesavel);
            this.pnDadosAlteracao.Controls.Add(this.lblDescTributacao);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqTributacao);
            this.pnDadosAlteracao.Controls.Add(this.txtCodTributacao);
            this.pnDadosAlteracao.Controls.Add(this.cbTributacao);
            this.pnDadosAlteracao.Controls.Add(this.lblDescIPI);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqIPI);
            this.pnDadosAlteracao.Controls.Add(this.txtIPI);
            this.pnDadosAlteracao.Controls.Add(this.cbIPI);
            this.pnDadosAlteracao.Controls.Add(this.lblDescAliq);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqAliq);
            this.pnDadosAlteracao.Controls.Add(this.txtCodAliq);
            this.pnDadosAlteracao.Controls.Add(this.cbAliq);
            this.pnDadosAlteracao.Controls.Add(this.lblDescAliqNF);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqAliqNF);
            this.pnDadosAlteracao.Controls.Add(this.txtCodAliqNF);
            this.pnDadosAlteracao.Controls.Add(this.cbAliqNf);
            this.pnDadosAlteracao.Controls.Add(this.lblDescFamilia);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqFamilia);
            this.pnDadosAlteracao.Controls.Add(this.txtCodFamilia);
            this.pnDadosAlteracao.Controls.Add(this.cbFamilia);
            this.pnDadosAlteracao.Controls.Add(this.lblDescSetorBalanca);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqSetorBalanca);
            this.pnDadosAlteracao.Controls.Add(this.txtCodSetorBalanca);
            this.pnDadosAlteracao.Controls.Add(this.cbBalancaSetor);
            this.pnDadosAlteracao.Controls.Add(this.lblDescTipoProduto);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqTipoProduto);
            this.pnDadosAlteracao.Controls.Add(this.txtCodTipoProduto);
            this.pnDadosAlteracao.Controls.Add(this.cbTipoProduto);
            this.pnDadosAlteracao.Controls.Add(this.lblDescUndCompra);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqUndCompra);
            this.pnDadosAlteracao.Controls.Add(this.txtCodUndCompra);
            this.pnDadosAlteracao.Controls.Add(this.cbUndCompra);
            this.pnDadosAlteracao.Controls.Add(this.lblDescUnidade);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqUnidade);
            this.pnDadosAlteracao.Controls.Add(this.txtCodUnidade);
            this.pnDadosAlteracao.Controls.Add(this.cbUnidade);
            this.pnDadosAlteracao.Controls.Add(this.lblDescSubGrupo);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqSubGrupo);
            this.pnDadosAlteracao.Controls.Add(this.txtCodSubGrupo);
            this.pnDadosAlteracao.Controls.Add(this.cbSubGrupo);
            this.pnDadosAlteracao.Controls.Add(this.lblDescGrupo);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqGrupo);
            this.pnDadosAlteracao.Controls.Add(this.txtCodGrupo);
            this.pnDadosAlteracao.Controls.Add(this.cbGrupo);
            this.pnDadosAlteracao.Controls.Add(this.lblDescrGenero);
            this.pnDadosAlteracao.Controls.Add(this.btnPesqGenero);
            this.pnDadosAlteracao.Controls.Add(this.txtCodGenero);
            this.pnDadosAlteracao.Controls.Add(this.cbGenero);
            this.pnDadosAlteracao.Dock = DockStyle.Fill;
            this.pnDadosAlteracao.Location = new Point(0, 0);
            this.pnDadosAlteracao.Name = "pnDadosAlteracao";
            this.pnDadosAlteracao.Size = new System.Drawing.Size(779, 634);
            this.pnDadosAlteracao.TabIndex = 9;
            // 
            // cbSeparaUnidades
            // 
            this.cbSeparaUnidades.AutoCheck = false;
            this.cbSeparaUnidades.AutoSize = true;
            this.cbSeparaUnidades.Checked = true;
            this.cbSeparaUnidades.CheckState = CheckState.Indeterminate;
            this.cbSeparaUnidades.Location = new Point(3, 551);
            this.cbSeparaUnidades.Name = "cbSeparaUnidades";
            this.cbSeparaUnidades.Size = new System.Drawing.Size(108, 17);
            this.cbSeparaUnidades.TabIndex = 109;
            this.cbSeparaUnidades.Text = "Separa Unidades";
            this.cbSeparaUnidades.UseVisualStyleBackColor = true;
            this.cbSeparaUnidades.Click += new System.EventHandler(this.cb_Click);
            this.cbSeparaUnidades.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // txtFCPST
            // 
            this.txtFCPST.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 418);
            this.txtFCPST.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtFCPST.AutoFormat = false;
            this.txtFCPST.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtFCPST.CharacterCasing = CharacterCasing.Upper;
            this.txtFCPST.DestacaValorNegativo = false;
            this.txtFCPST.Enabled = false;
            this.txtFCPST.Location = new Point(698, 577);
            this.txtFCPST.MaxLength = 20;
            this.txtFCPST.Name = "txtFCPST";
            this.txtFCPST.SelectedColor = SystemColors.Info;
            this.txtFCPST.Size = new System.Drawing.Size(46, 20);
            this.txtFCPST.TabIndex = 100;
            this.txtFCPST.Text = "0,00";
            this.txtFCPST.TextAlign = HorizontalAlignment.Right;
            this.txtFCPST.UnSelectedColor = SystemColors.Window;
            // 
            // txtFCP
            // 
            this.txtFCP.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 424);
            this.txtFCP.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtFCP.AutoFormat = false;
            this.txtFCP.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtFCP.CharacterCasing = CharacterCasing.Upper;
            this.txtFCP.DestacaValorNegativo = false;
            this.txtFCP.Enabled = false;
            this.txtFCP.Location = new Point(698, 552);
            this.txtFCP.MaxLength = 20;
            this.txtFCP.Name = "txtFCP";
            this.txtFCP.SelectedColor = SystemColors.Info;
            this.txtFCP.Size = new System.Drawing.Size(46, 20);
            this.txtFCP.TabIndex = 98;
            this.txtFCP.Text = "0,00";
            this.txtFCP.TextAlign = HorizontalAlignment.Right;
            this.txtFCP.UnSelectedColor = SystemColors.Window;
            // 
            // chkFCPST
            // 
            this.chkFCPST.AutoSize = true;
            this.chkFCPST.Location = new Point(580, 577);
            this.chkFCPST.Name = "chkFCPST";
            this.chkFCPST.Size = new System.Drawing.Size(63, 17);
            this.chkFCPST.TabIndex = 99;
            this.chkFCPST.Text = "FCP ST";
            this.chkFCPST.UseVisualStyleBackColor = true;
            this.chkFCPST.CheckedChanged += new System.EventHandler(this.chkFCPST_CheckedChanged);
            // 
            // chkFCP
            // 
            this.chkFCP.AutoSize = true;
            this.chkFCP.Location = new Point(580, 554);
            this.chkFCP.Name = "chkFCP";
            this.chkFCP.Size = new System.Drawing.Size(46, 17);
            this.chkFCP.TabIndex = 97;
            this.chkFCP.Text = "FCP";
            this.chkFCP.UseVisualStyleBackColor = true;
            this.chkFCP.CheckedChanged += new System.EventHandler(this.chkFCP_CheckedChanged);
            // 
            // txtMargemBruta
            // 
            this.txtMargemBruta.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 447);
            this.txtMargemBruta.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtMargemBruta.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtMargemBruta.DestacaValorNegativo = false;
            this.txtMargemBruta.Enabled = false;
            this.txtMargemBruta.ForeColor = Color.Black;
            this.txtMargemBruta.Location = new Point(499, 528);
            this.txtMargemBruta.Name = "txtMargemBruta";
            this.txtMargemBruta.SelectedColor = SystemColors.Info;
            this.txtMargemBruta.Size = new System.Drawing.Size(46, 20);
            this.txtMargemBruta.TabIndex = 104;
            this.txtMargemBruta.Text = "0,00";
            this.txtMargemBruta.TextAlign = HorizontalAlignment.Right;
            this.txtMargemBruta.UnSelectedColor = SystemColors.Window;
            // 
            // cbMargemBruta
            // 
            this.cbMargemBruta.AutoSize = true;
            this.cbMargemBruta.Location = new Point(382, 530);
            this.cbMargemBruta.Name = "cbMargemBruta";
            this.cbMargemBruta.Size = new System.Drawing.Size(91, 17);
            this.cbMargemBruta.TabIndex = 103;
            this.cbMargemBruta.Text = "Margem bruta";
            this.cbMargemBruta.UseVisualStyleBackColor = true;
            this.cbMargemBruta.CheckedChanged += new System.EventHandler(this.cbMargemBruta_CheckedChanged);
            this.cbMargemBruta.KeyDown += new KeyEventHandler(this.cbMargemBruta_KeyDown);
            // 
            // lblDescricaoCest
            // 
            this.lblDescricaoCest.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescricaoCest.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescricaoCest.Location = new Point(198, 434);
            this.lblDescricaoCest.Name = "lblDescricaoCest";
            this.lblDescricaoCest.Size = new System.Drawing.Size(155, 14);
            this.lblDescricaoCest.TabIndex = 102;
            // 
            // btnPesquisaCest
            // 
            this.btnPesquisaCest.Enabled = false;
            this.btnPesquisaCest.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesquisaCest.Image = ((Image)(resources.GetObject("btnPesquisaCest.Image")));
            this.btnPesquisaCest.Location = new Point(160, 430);
            this.btnPesquisaCest.Name = "btnPesquisaCest";
            this.btnPesquisaCest.Size = new System.Drawing.Size(32, 20);
            this.btnPesquisaCest.TabIndex = 101;
            this.btnPesquisaCest.Click += new System.EventHandler(this.btnPesquisaCest_Click);
            // 
            // txtCodCest
            // 
            this.txtCodCest.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 460);
            this.txtCodCest.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodCest.DestacaValorNegativo = false;
            this.txtCodCest.Enabled = false;
            this.txtCodCest.Location = new Point(87, 430);
            this.txtCodCest.Name = "txtCodCest";
            this.txtCodCest.SelectedColor = SystemColors.Info;
            this.txtCodCest.Size = new System.Drawing.Size(67, 20);
            this.txtCodCest.TabIndex = 100;
            this.txtCodCest.UnSelectedColor = SystemColors.Window;
            this.txtCodCest.KeyDown += new KeyEventHandler(this.txtCodCest_KeyDown);
            this.txtCodCest.Leave += new System.EventHandler(this.txtCodCest_Leave);
            // 
            // chkCodCest
            // 
            this.chkCodCest.AutoSize = true;
            this.chkCodCest.Location = new Point(3, 434);
            this.chkCodCest.Name = "chkCodCest";
            this.chkCodCest.Size = new System.Drawing.Size(76, 17);
            this.chkCodCest.TabIndex = 99;
            this.chkCodCest.Text = "Cód CEST";
            this.chkCodCest.UseVisualStyleBackColor = true;
            this.chkCodCest.CheckedChanged += new System.EventHandler(this.chkCodCest_CheckedChanged);
            // 
            // lblImpRemota
            // 
            this.lblImpRemota.BorderStyle = BorderStyle.Fixed3D;
            this.lblImpRemota.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblImpRemota.Location = new Point(198, 408);
            this.lblImpRemota.Name = "lblImpRemota";
            this.lblImpRemota.Size = new System.Drawing.Size(155, 14);
            this.lblImpRemota.TabIndex = 98;
            // 
            // btnImpRemota
            // 
            this.btnImpRemota.Enabled = false;
            this.btnImpRemota.ForeColor = System.Drawing.Color.Transparent;
            this.btnImpRemota.Image = ((Image)(resources.GetObject("btnImpRemota.Image")));
            this.btnImpRemota.Location = new Point(160, 405);
            this.btnImpRemota.Name = "btnImpRemota";
            this.btnImpRemota.Size = new System.Drawing.Size(32, 20);
            this.btnImpRemota.TabIndex = 97;
            this.btnImpRemota.Click += new System.EventHandler(this.button1_Click);
            // 
            // txtImpRemota
            // 
            this.txtImpRemota.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 482);
            this.txtImpRemota.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtImpRemota.AutoFormat = false;
            this.txtImpRemota.AutoSelectNextControl = false;
            this.txtImpRemota.DestacaValorNegativo = false;
            this.txtImpRemota.Enabled = false;
            this.txtImpRemota.Location = new Point(122, 404);
            this.txtImpRemota.MaxLength = 3;
            this.txtImpRemota.Name = "txtImpRemota";
            this.txtImpRemota.SelectedColor = SystemColors.Info;
            this.txtImpRemota.Size = new System.Drawing.Size(32, 20);
            this.txtImpRemota.TabIndex = 96;
            this.txtImpRemota.TextAlign = HorizontalAlignment.Right;
            this.txtImpRemota.UnSelectedColor = SystemColors.Window;
            this.txtImpRemota.TextChanged += new System.EventHandler(this.txtImpRemota_TextChanged);
            this.txtImpRemota.KeyDown += new KeyEventHandler(this.txtImpRemota_KeyDown);
            this.txtImpRemota.Leave += new System.EventHandler(this.txtImpRemota_Leave);
            // 
            // chkImpRemota
            // 
            this.chkImpRemota.AutoSize = true;
            this.chkImpRemota.Location = new Point(3, 406);
            this.chkImpRemota.Name = "chkImpRemota";
            this.chkImpRemota.Size = new System.Drawing.Size(122, 17);
            this.chkImpRemota.TabIndex = 95;
            this.chkImpRemota.Text = "Imp Remota Simples";
            this.chkImpRemota.UseVisualStyleBackColor = true;
            this.chkImpRemota.CheckedChanged += new System.EventHandler(this.chkImpRemota_CheckedChanged);
            // 
            // txtCreditoIcms
            // 
            this.txtCreditoIcms.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 486);
            this.txtCreditoIcms.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtCreditoIcms.AutoFormat = false;
            this.txtCreditoIcms.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtCreditoIcms.CharacterCasing = CharacterCasing.Upper;
            this.txtCreditoIcms.DestacaValorNegativo = false;
            this.txtCreditoIcms.Enabled = false;
            this.txtCreditoIcms.Location = new Point(499, 598);
            this.txtCreditoIcms.MaxLength = 20;
            this.txtCreditoIcms.Name = "txtCreditoIcms";
            this.txtCreditoIcms.SelectedColor = SystemColors.Info;
            this.txtCreditoIcms.Size = new System.Drawing.Size(46, 20);
            this.txtCreditoIcms.TabIndex = 88;
            this.txtCreditoIcms.Text = "0,00";
            this.txtCreditoIcms.TextAlign = HorizontalAlignment.Right;
            this.txtCreditoIcms.UnSelectedColor = SystemColors.Window;
            // 
            // cbCreditoIcms
            // 
            this.cbCreditoIcms.AutoSize = true;
            this.cbCreditoIcms.Location = new Point(382, 600);
            this.cbCreditoIcms.Name = "cbCreditoIcms";
            this.cbCreditoIcms.Size = new System.Drawing.Size(103, 17);
            this.cbCreditoIcms.TabIndex = 87;
            this.cbCreditoIcms.Text = "Credito de ICMS";
            this.cbCreditoIcms.UseVisualStyleBackColor = true;
            this.cbCreditoIcms.CheckedChanged += new System.EventHandler(this.cbCreditoIcms_CheckedChanged);
            // 
            // txtTaxaServico
            // 
            this.txtTaxaServico.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 492);
            this.txtTaxaServico.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtTaxaServico.AutoFormat = false;
            this.txtTaxaServico.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtTaxaServico.CharacterCasing = CharacterCasing.Upper;
            this.txtTaxaServico.DestacaValorNegativo = false;
            this.txtTaxaServico.Enabled = false;
            this.txtTaxaServico.Location = new Point(499, 574);
            this.txtTaxaServico.MaxLength = 20;
            this.txtTaxaServico.Name = "txtTaxaServico";
            this.txtTaxaServico.SelectedColor = SystemColors.Info;
            this.txtTaxaServico.Size = new System.Drawing.Size(46, 20);
            this.txtTaxaServico.TabIndex = 86;
            this.txtTaxaServico.Text = "0,00";
            this.txtTaxaServico.TextAlign = HorizontalAlignment.Right;
            this.txtTaxaServico.UnSelectedColor = SystemColors.Window;
            // 
            // cbTaxaServico
            // 
            this.cbTaxaServico.AutoSize = true;
            this.cbTaxaServico.Location = new Point(382, 576);
            this.cbTaxaServico.Name = "cbTaxaServico";
            this.cbTaxaServico.Size = new System.Drawing.Size(100, 17);
            this.cbTaxaServico.TabIndex = 85;
            this.cbTaxaServico.Text = "% Taxa Serviço";
            this.cbTaxaServico.UseVisualStyleBackColor = true;
            this.cbTaxaServico.CheckedChanged += new System.EventHandler(this.cbTaxaServico_CheckedChanged);
            // 
            // txtPercRedBCIcms
            // 
            this.txtPercRedBCIcms.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 510);
            this.txtPercRedBCIcms.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPercRedBCIcms.AutoFormat = false;
            this.txtPercRedBCIcms.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtPercRedBCIcms.CharacterCasing = CharacterCasing.Upper;
            this.txtPercRedBCIcms.DestacaValorNegativo = false;
            this.txtPercRedBCIcms.Enabled = false;
            this.txtPercRedBCIcms.Location = new Point(499, 551);
            this.txtPercRedBCIcms.MaxLength = 20;
            this.txtPercRedBCIcms.Name = "txtPercRedBCIcms";
            this.txtPercRedBCIcms.SelectedColor = SystemColors.Info;
            this.txtPercRedBCIcms.Size = new System.Drawing.Size(46, 20);
            this.txtPercRedBCIcms.TabIndex = 84;
            this.txtPercRedBCIcms.Text = "0,00";
            this.txtPercRedBCIcms.TextAlign = HorizontalAlignment.Right;
            this.txtPercRedBCIcms.UnSelectedColor = SystemColors.Window;
            // 
            // cbRedBCIcms
            // 
            this.cbRedBCIcms.AutoSize = true;
            this.cbRedBCIcms.Location = new Point(382, 553);
            this.cbRedBCIcms.Name = "cbRedBCIcms";
            this.cbRedBCIcms.Size = new System.Drawing.Size(98, 17);
            this.cbRedBCIcms.TabIndex = 83;
            this.cbRedBCIcms.Text = "% Redução BC";
            this.cbRedBCIcms.UseVisualStyleBackColor = true;
            this.cbRedBCIcms.CheckedChanged += new System.EventHandler(this.cbRedBCIcms_CheckedChanged);
            // 
            // grpST
            // 
            this.grpST.Controls.Add(this.cbRedBCST);
            this.grpST.Controls.Add(this.txtPercRedBCST);
            this.grpST.Controls.Add(this.txtTipoSubTrib);
            this.grpST.Controls.Add(this.cbSubTribMVA);
            this.grpST.Controls.Add(this.txtPercMVA);
            this.grpST.Controls.Add(this.cbSubTribNF);
            this.grpST.Controls.Add(this.txtPercSubTribNF);
            this.grpST.Controls.Add(this.cbTipoSubtrib);
            this.grpST.Location = new Point(376, 383);
            this.grpST.Name = "grpST";
            this.grpST.Size = new System.Drawing.Size(376, 68);
            this.grpST.TabIndex = 76;
            this.grpST.TabStop = false;
            this.grpST.Text = "Substituição Tributária";
            // 
            // cbRedBCST
            // 
            this.cbRedBCST.AutoSize = true;
            this.cbRedBCST.Location = new Point(205, 43);
            this.cbRedBCST.Name = "cbRedBCST";
            this.cbRedBCST.Size = new System.Drawing.Size(98, 17);
            this.cbRedBCST.TabIndex = 6;
            this.cbRedBCST.Text = "% Redução BC";
            this.cbRedBCST.UseVisualStyleBackColor = true;
            this.cbRedBCST.CheckedChanged += new System.EventHandler(this.cbRedBCST_CheckedChanged);
            // 
            // txtPercRedBCST
            // 
            this.txtPercRedBCST.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 522);
            this.txtPercRedBCST.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPercRedBCST.AutoFormat = false;
            this.txtPercRedBCST.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtPercRedBCST.CharacterCasing = CharacterCasing.Upper;
            this.txtPercRedBCST.DestacaValorNegativo = false;
            this.txtPercRedBCST.Enabled = false;
            this.txtPercRedBCST.ForeColor = Color.Black;
            this.txtPercRedBCST.Location = new Point(322, 41);
            this.txtPercRedBCST.MaxLength = 5;
            this.txtPercRedBCST.Name = "txtPercRedBCST";
            this.txtPercRedBCST.SelectedColor = SystemColors.Info;
            this.txtPercRedBCST.Size = new System.Drawing.Size(46, 20);
            this.txtPercRedBCST.TabIndex = 7;
            this.txtPercRedBCST.Text = "0,00";
            this.txtPercRedBCST.TextAlign = HorizontalAlignment.Right;
            this.txtPercRedBCST.UnSelectedColor = SystemColors.Window;
            // 
            // txtTipoSubTrib
            // 
            this.txtTipoSubTrib.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 527);
            this.txtTipoSubTrib.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtTipoSubTrib.AutoFormat = false;
            this.txtTipoSubTrib.CharacterCasing = CharacterCasing.Upper;
            this.txtTipoSubTrib.DestacaValorNegativo = false;
            this.txtTipoSubTrib.Enabled = false;
            this.txtTipoSubTrib.Location = new Point(123, 19);
            this.txtTipoSubTrib.MaxLength = 5;
            this.txtTipoSubTrib.Name = "txtTipoSubTrib";
            this.txtTipoSubTrib.SelectedColor = SystemColors.Info;
            this.txtTipoSubTrib.Size = new System.Drawing.Size(46, 20);
            this.txtTipoSubTrib.TabIndex = 1;
            this.txtTipoSubTrib.UnSelectedColor = SystemColors.Window;
            // 
            // cbSubTribMVA
            // 
            this.cbSubTribMVA.AutoSize = true;
            this.cbSubTribMVA.Location = new Point(6, 44);
            this.cbSubTribMVA.Name = "cbSubTribMVA";
            this.cbSubTribMVA.Size = new System.Drawing.Size(60, 17);
            this.cbSubTribMVA.TabIndex = 2;
            this.cbSubTribMVA.Text = "% MVA";
            this.cbSubTribMVA.UseVisualStyleBackColor = true;
            this.cbSubTribMVA.CheckedChanged += new System.EventHandler(this.cbSubTrib_CheckedChanged);
            // 
            // txtPercMVA
            // 
            this.txtPercMVA.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 547);
            this.txtPercMVA.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPercMVA.AutoFormat = false;
            this.txtPercMVA.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtPercMVA.CharacterCasing = CharacterCasing.Upper;
            this.txtPercMVA.DestacaValorNegativo = false;
            this.txtPercMVA.Enabled = false;
            this.txtPercMVA.ForeColor = Color.Black;
            this.txtPercMVA.Location = new Point(123, 42);
            this.txtPercMVA.MaxLength = 5;
            this.txtPercMVA.Name = "txtPercMVA";
            this.txtPercMVA.SelectedColor = SystemColors.Info;
            this.txtPercMVA.Size = new System.Drawing.Size(46, 20);
            this.txtPercMVA.TabIndex = 3;
            this.txtPercMVA.Text = "0,00";
            this.txtPercMVA.TextAlign = HorizontalAlignment.Right;
            this.txtPercMVA.UnSelectedColor = SystemColors.Window;
            // 
            // cbSubTribNF
            // 
            this.cbSubTribNF.AutoSize = true;
            this.cbSubTribNF.Location = new Point(205, 20);
            this.cbSubTribNF.Name = "cbSubTribNF";
            this.cbSubTribNF.Size = new System.Drawing.Size(94, 17);
            this.cbSubTribNF.TabIndex = 4;
            this.cbSubTribNF.Text = "% Alíquota NF";
            this.cbSubTribNF.UseVisualStyleBackColor = true;
            this.cbSubTribNF.CheckedChanged += new System.EventHandler(this.cbSubTribNF_CheckedChanged);
            // 
            // txtPercSubTribNF
            // 
            this.txtPercSubTribNF.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 562);
            this.txtPercSubTribNF.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPercSubTribNF.AutoFormat = false;
            this.txtPercSubTribNF.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtPercSubTribNF.CharacterCasing = CharacterCasing.Upper;
            this.txtPercSubTribNF.DestacaValorNegativo = false;
            this.txtPercSubTribNF.Enabled = false;
            this.txtPercSubTribNF.ForeColor = Color.Black;
            this.txtPercSubTribNF.Location = new Point(322, 18);
            this.txtPercSubTribNF.MaxLength = 5;
            this.txtPercSubTribNF.Name = "txtPercSubTribNF";
            this.txtPercSubTribNF.SelectedColor = SystemColors.Info;
            this.txtPercSubTribNF.Size = new System.Drawing.Size(46, 20);
            this.txtPercSubTribNF.TabIndex = 5;
            this.txtPercSubTribNF.Text = "0,00";
            this.txtPercSubTribNF.TextAlign = HorizontalAlignment.Right;
            this.txtPercSubTribNF.UnSelectedColor = SystemColors.Window;
            // 
            // cbTipoSubtrib
            // 
            this.cbTipoSubtrib.AutoSize = true;
            this.cbTipoSubtrib.Location = new Point(6, 21);
            this.cbTipoSubtrib.Name = "cbTipoSubtrib";
            this.cbTipoSubtrib.Size = new System.Drawing.Size(93, 17);
            this.cbTipoSubtrib.TabIndex = 0;
            this.cbTipoSubtrib.Text = "Tipo Sub.Trib.";
            this.cbTipoSubtrib.UseVisualStyleBackColor = true;
            this.cbTipoSubtrib.CheckedChanged += new System.EventHandler(this.cbTipoSubtrib_CheckedChanged);
            // 
            // txtComissao
            // 
            this.txtComissao.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 573);
            this.txtComissao.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtComissao.AutoFormat = false;
            this.txtComissao.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtComissao.CharacterCasing = CharacterCasing.Upper;
            this.txtComissao.DestacaValorNegativo = false;
            this.txtComissao.Enabled = false;
            this.txtComissao.Location = new Point(698, 528);
            this.txtComissao.MaxLength = 20;
            this.txtComissao.Name = "txtComissao";
            this.txtComissao.SelectedColor = SystemColors.Info;
            this.txtComissao.Size = new System.Drawing.Size(46, 20);
            this.txtComissao.TabIndex = 96;
            this.txtComissao.Text = "0,00";
            this.txtComissao.TextAlign = HorizontalAlignment.Right;
            this.txtComissao.UnSelectedColor = SystemColors.Window;
            // 
            // chkComissao
            // 
            this.chkComissao.AutoSize = true;
            this.chkComissao.Location = new Point(581, 530);
            this.chkComissao.Name = "chkComissao";
            this.chkComissao.Size = new System.Drawing.Size(82, 17);
            this.chkComissao.TabIndex = 95;
            this.chkComissao.Text = "% Comissão";
            this.chkComissao.UseVisualStyleBackColor = true;
            this.chkComissao.CheckedChanged += new System.EventHandler(this.chkComissao_CheckedChanged);
            // 
            // chkDifereICMS
            // 
            this.chkDifereICMS.AutoCheck = false;
            this.chkDifereICMS.AutoSize = true;
            this.chkDifereICMS.Checked = true;
            this.chkDifereICMS.CheckState = CheckState.Indeterminate;
            this.chkDifereICMS.Location = new Point(261, 528);
            this.chkDifereICMS.Name = "chkDifereICMS";
            this.chkDifereICMS.Size = new System.Drawing.Size(83, 17);
            this.chkDifereICMS.TabIndex = 71;
            this.chkDifereICMS.Text = "Difere ICMS";
            this.chkDifereICMS.UseVisualStyleBackColor = true;
            this.chkDifereICMS.Click += new System.EventHandler(this.cb_Click);
            // 
            // txtExcNcm
            // 
            this.txtExcNcm.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 588);
            this.txtExcNcm.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtExcNcm.CharacterCasing = CharacterCasing.Upper;
            this.txtExcNcm.DestacaValorNegativo = false;
            this.txtExcNcm.Enabled = false;
            this.txtExcNcm.Location = new Point(499, 482);
            this.txtExcNcm.MaxLength = 3;
            this.txtExcNcm.Name = "txtExcNcm";
            this.txtExcNcm.SelectedColor = SystemColors.Info;
            this.txtExcNcm.Size = new System.Drawing.Size(46, 20);
            this.txtExcNcm.TabIndex = 80;
            this.txtExcNcm.UnSelectedColor = SystemColors.Window;
            // 
            // chkExcNcm
            // 
            this.chkExcNcm.AutoSize = true;
            this.chkExcNcm.Location = new Point(382, 484);
            this.chkExcNcm.Name = "chkExcNcm";
            this.chkExcNcm.Size = new System.Drawing.Size(95, 17);
            this.chkExcNcm.TabIndex = 79;
            this.chkExcNcm.Text = "Exceção NCM";
            this.chkExcNcm.UseVisualStyleBackColor = true;
            this.chkExcNcm.CheckedChanged += new System.EventHandler(this.chkExcNcm_CheckedChanged);
            // 
            // txtCfopEntrada
            // 
            this.txtCfopEntrada.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 613);
            this.txtCfopEntrada.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCfopEntrada.AutoFormat = false;
            this.txtCfopEntrada.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Int16;
            this.txtCfopEntrada.CharacterCasing = CharacterCasing.Upper;
            this.txtCfopEntrada.DestacaValorNegativo = false;
            this.txtCfopEntrada.Enabled = false;
            this.txtCfopEntrada.Location = new Point(698, 482);
            this.txtCfopEntrada.MaxLength = 4;
            this.txtCfopEntrada.Name = "txtCfopEntrada";
            this.txtCfopEntrada.SelectedColor = SystemColors.Info;
            this.txtCfopEntrada.Size = new System.Drawing.Size(46, 20);
            this.txtCfopEntrada.TabIndex = 92;
            this.txtCfopEntrada.TextAlign = HorizontalAlignment.Right;
            this.txtCfopEntrada.UnSelectedColor = SystemColors.Window;
            // 
            // chkCfopEntrada
            // 
            this.chkCfopEntrada.AutoSize = true;
            this.chkCfopEntrada.Location = new Point(581, 484);
            this.chkCfopEntrada.Name = "chkCfopEntrada";
            this.chkCfopEntrada.Size = new System.Drawing.Size(93, 17);
            this.chkCfopEntrada.TabIndex = 91;
            this.chkCfopEntrada.Text = "CFOP Destino";
            this.chkCfopEntrada.UseVisualStyleBackColor = true;
            this.chkCfopEntrada.CheckedChanged += new System.EventHandler(this.chkCfopEntrada_CheckedChanged);
            // 
            // grpCofins
            // 
            this.grpCofins.Controls.Add(this.txtIdBaseCalcCredCofins);
            this.grpCofins.Controls.Add(this.txtPercCofinsCompra);
            this.grpCofins.Controls.Add(this.chkPercCofinsCompra);
            this.grpCofins.Controls.Add(this.chkCstCofinsCompra);
            this.grpCofins.Controls.Add(this.txtCstCofinsCodCompra);
            this.grpCofins.Controls.Add(this.lblCstCofinsDescricaoCompra);
            this.grpCofins.Controls.Add(this.btnPesqCstCofinsCompra);
            this.grpCofins.Controls.Add(this.txtPercCofins);
            this.grpCofins.Controls.Add(this.chkCstCofinsVenda);
            this.grpCofins.Controls.Add(this.chkPercCofins);
            this.grpCofins.Controls.Add(this.txtCstCofinsCodVenda);
            this.grpCofins.Controls.Add(this.btnNaturezaReceitaCofins);
            this.grpCofins.Controls.Add(this.lblCstCofinsDescricaoVenda);
            this.grpCofins.Controls.Add(this.lblDescNaturezaReceitaCofins);
            this.grpCofins.Controls.Add(this.btnPesqCstCofinsVenda);
            this.grpCofins.Controls.Add(this.txtIdNaturezaReceitaCofins);
            this.grpCofins.Controls.Add(this.cbTipoCofins);
            this.grpCofins.Controls.Add(this.btnTipoCredApurCofins);
            this.grpCofins.Controls.Add(this.txtCodTipoCofins);
            this.grpCofins.Controls.Add(this.lblDescTipoCredApurCofins);
            this.grpCofins.Controls.Add(this.btnPesqTipoCofins);
            this.grpCofins.Controls.Add(this.txtIdTipoCredApurCofins);
            this.grpCofins.Controls.Add(this.lblDescTipoCofins);
            this.grpCofins.Controls.Add(this.btnBaseCalcCredCofins);
            this.grpCofins.Controls.Add(this.chkBaseCalcCredCofins);
            this.grpCofins.Controls.Add(this.lblDescBaseCalcCredCofins);
            this.grpCofins.Controls.Add(this.chkTipoCredApurCofins);
            this.grpCofins.Controls.Add(this.chkNaturezaReceitaCofins);
            this.grpCofins.Location = new Point(376, 193);
            this.grpCofins.Name = "grpCofins";
            this.grpCofins.Size = new System.Drawing.Size(376, 184);
            this.grpCofins.TabIndex = 75;
            this.grpCofins.TabStop = false;
            this.grpCofins.Text = "COFINS";
            // 
            // txtIdBaseCalcCredCofins
            // 
            this.txtIdBaseCalcCredCofins.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 622);
            this.txtIdBaseCalcCredCofins.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdBaseCalcCredCofins.AutoFormat = false;
            this.txtIdBaseCalcCredCofins.AutoSelectNextControl = false;
            this.txtIdBaseCalcCredCofins.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Int16;
            this.txtIdBaseCalcCredCofins.DestacaValorNegativo = false;
            this.txtIdBaseCalcCredCofins.Enabled = false;
            this.txtIdBaseCalcCredCofins.Location = new Point(137, 88);
            this.txtIdBaseCalcCredCofins.Name = "txtIdBaseCalcCredCofins";
            this.txtIdBaseCalcCredCofins.SelectedColor = SystemColors.Info;
            this.txtIdBaseCalcCredCofins.Size = new System.Drawing.Size(32, 20);
            this.txtIdBaseCalcCredCofins.TabIndex = 13;
            this.txtIdBaseCalcCredCofins.TextAlign = HorizontalAlignment.Right;
            this.txtIdBaseCalcCredCofins.UnSelectedColor = SystemColors.Window;
            this.txtIdBaseCalcCredCofins.KeyDown += new KeyEventHandler(this.txtIdBaseCalcCredCofins_KeyDown);
            this.txtIdBaseCalcCredCofins.Leave += new System.EventHandler(this.txtIdBaseCalcCredCofins_Leave);
            // 
            // txtPercCofinsCompra
            // 
            this.txtPercCofinsCompra.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 627);
            this.txtPercCofinsCompra.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPercCofinsCompra.AutoSelectNextControl = false;
            this.txtPercCofinsCompra.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtPercCofinsCompra.DestacaValorNegativo = false;
            this.txtPercCofinsCompra.Enabled = false;
            this.txtPercCofinsCompra.Location = new Point(322, 157);
            this.txtPercCofinsCompra.Name = "txtPercCofinsCompra";
            this.txtPercCofinsCompra.SelectedColor = SystemColors.Info;
            this.txtPercCofinsCompra.Size = new System.Drawing.Size(46, 20);
            this.txtPercCofinsCompra.TabIndex = 27;
            this.txtPercCofinsCompra.Text = "0,00";
            this.txtPercCofinsCompra.TextAlign = HorizontalAlignment.Right;
            this.txtPercCofinsCompra.UnSelectedColor = SystemColors.Window;
            // 
            // chkPercCofinsCompra
            // 
            this.chkPercCofinsCompra.AutoSize = true;
            this.chkPercCofinsCompra.Location = new Point(204, 158);
            this.chkPercCofinsCompra.Name = "chkPercCofinsCompra";
            this.chkPercCofinsCompra.Size = new System.Drawing.Size(116, 17);
            this.chkPercCofinsCompra.TabIndex = 26;
            this.chkPercCofinsCompra.Text = "% Alíquota Compra";
            this.chkPercCofinsCompra.UseVisualStyleBackColor = true;
            this.chkPercCofinsCompra.CheckedChanged += new System.EventHandler(this.chkPercCofinsCompra_CheckedChanged);
            // 
            // chkCstCofinsCompra
            // 
            this.chkCstCofinsCompra.AutoSize = true;
            this.chkCstCofinsCompra.Location = new Point(6, 44);
            this.chkCstCofinsCompra.Name = "chkCstCofinsCompra";
            this.chkCstCofinsCompra.Size = new System.Drawing.Size(101, 17);
            this.chkCstCofinsCompra.TabIndex = 4;
            this.chkCstCofinsCompra.Text = "CST de Compra";
            this.chkCstCofinsCompra.UseVisualStyleBackColor = true;
            this.chkCstCofinsCompra.CheckedChanged += new System.EventHandler(this.chkCstCofinsCompra_CheckedChanged);
            // 
            // txtCstCofinsCodCompra
            // 
            this.txtCstCofinsCodCompra.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 638);
            this.txtCstCofinsCodCompra.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCstCofinsCodCompra.AutoFormat = false;
            this.txtCstCofinsCodCompra.AutoSelectNextControl = false;
            this.txtCstCofinsCodCompra.DestacaValorNegativo = false;
            this.txtCstCofinsCodCompra.Enabled = false;
            this.txtCstCofinsCodCompra.Location = new Point(137, 42);
            this.txtCstCofinsCodCompra.MaxLength = 3;
            this.txtCstCofinsCodCompra.Name = "txtCstCofinsCodCompra";
            this.txtCstCofinsCodCompra.SelectedColor = SystemColors.Info;
            this.txtCstCofinsCodCompra.Size = new System.Drawing.Size(32, 20);
            this.txtCstCofinsCodCompra.TabIndex = 5;
            this.txtCstCofinsCodCompra.TextAlign = HorizontalAlignment.Right;
            this.txtCstCofinsCodCompra.UnSelectedColor = SystemColors.Window;
            this.txtCstCofinsCodCompra.TextChanged += new System.EventHandler(this.txtCstCofinsCodEntrada_TextChanged);
            this.txtCstCofinsCodCompra.KeyDown += new KeyEventHandler(this.txtCstCofinsCodEntrada_KeyDown);
            this.txtCstCofinsCodCompra.Leave += new System.EventHandler(this.txtCstCofinsCodEntrada_Leave);
            // 
            // lblCstCofinsDescricaoCompra
            // 
            this.lblCstCofinsDescricaoCompra.BorderStyle = BorderStyle.Fixed3D;
            this.lblCstCofinsDescricaoCompra.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCstCofinsDescricaoCompra.Location = new Point(213, 45);
            this.lblCstCofinsDescricaoCompra.Name = "lblCstCofinsDescricaoCompra";
            this.lblCstCofinsDescricaoCompra.Size = new System.Drawing.Size(155, 14);
            this.lblCstCofinsDescricaoCompra.TabIndex = 7;
            // 
            // btnPesqCstCofinsCompra
            // 
            this.btnPesqCstCofinsCompra.Enabled = false;
            this.btnPesqCstCofinsCompra.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqCstCofinsCompra.Image = ((Image)(resources.GetObject("btnPesqCstCofinsCompra.Image")));
            this.btnPesqCstCofinsCompra.Location = new Point(175, 42);
            this.btnPesqCstCofinsCompra.Name = "btnPesqCstCofinsCompra";
            this.btnPesqCstCofinsCompra.Size = new System.Drawing.Size(32, 20);
            this.btnPesqCstCofinsCompra.TabIndex = 6;
            this.btnPesqCstCofinsCompra.Click += new System.EventHandler(this.btnPesqCstCofinsEntrada_Click);
            // 
            // txtPercCofins
            // 
            this.txtPercCofins.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 661);
            this.txtPercCofins.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPercCofins.AutoSelectNextControl = false;
            this.txtPercCofins.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtPercCofins.DestacaValorNegativo = false;
            this.txtPercCofins.Enabled = false;
            this.txtPercCofins.Location = new Point(123, 157);
            this.txtPercCofins.Name = "txtPercCofins";
            this.txtPercCofins.SelectedColor = SystemColors.Info;
            this.txtPercCofins.Size = new System.Drawing.Size(46, 20);
            this.txtPercCofins.TabIndex = 25;
            this.txtPercCofins.Text = "0,00";
            this.txtPercCofins.TextAlign = HorizontalAlignment.Right;
            this.txtPercCofins.UnSelectedColor = SystemColors.Window;
            this.txtPercCofins.KeyDown += new KeyEventHandler(this.txtPercCofins_KeyDown);
            // 
            // chkCstCofinsVenda
            // 
            this.chkCstCofinsVenda.AutoSize = true;
            this.chkCstCofinsVenda.Location = new Point(6, 21);
            this.chkCstCofinsVenda.Name = "chkCstCofinsVenda";
            this.chkCstCofinsVenda.Size = new System.Drawing.Size(96, 17);
            this.chkCstCofinsVenda.TabIndex = 0;
            this.chkCstCofinsVenda.Text = "CST de Venda";
            this.chkCstCofinsVenda.UseVisualStyleBackColor = true;
            this.chkCstCofinsVenda.CheckedChanged += new System.EventHandler(this.chkCstCofinsVenda_CheckedChanged);
            // 
            // chkPercCofins
            // 
            this.chkPercCofins.AutoSize = true;
            this.chkPercCofins.Location = new Point(6, 159);
            this.chkPercCofins.Name = "chkPercCofins";
            this.chkPercCofins.Size = new System.Drawing.Size(111, 17);
            this.chkPercCofins.TabIndex = 24;
            this.chkPercCofins.Text = "% Alíquota Venda";
            this.chkPercCofins.UseVisualStyleBackColor = true;
            this.chkPercCofins.CheckedChanged += new System.EventHandler(this.chkPercCofins_CheckedChanged);
            // 
            // txtCstCofinsCodVenda
            // 
            this.txtCstCofinsCodVenda.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 672);
            this.txtCstCofinsCodVenda.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCstCofinsCodVenda.AutoFormat = false;
            this.txtCstCofinsCodVenda.AutoSelectNextControl = false;
            this.txtCstCofinsCodVenda.DestacaValorNegativo = false;
            this.txtCstCofinsCodVenda.Enabled = false;
            this.txtCstCofinsCodVenda.Location = new Point(137, 19);
            this.txtCstCofinsCodVenda.MaxLength = 3;
            this.txtCstCofinsCodVenda.Name = "txtCstCofinsCodVenda";
            this.txtCstCofinsCodVenda.SelectedColor = SystemColors.Info;
            this.txtCstCofinsCodVenda.Size = new System.Drawing.Size(32, 20);
            this.txtCstCofinsCodVenda.TabIndex = 1;
            this.txtCstCofinsCodVenda.TextAlign = HorizontalAlignment.Right;
            this.txtCstCofinsCodVenda.UnSelectedColor = SystemColors.Window;
            this.txtCstCofinsCodVenda.TextChanged += new System.EventHandler(this.txtCstCofinsCod_TextChanged);
            this.txtCstCofinsCodVenda.KeyDown += new KeyEventHandler(this.txtCstCofinsCod_KeyDown);
            this.txtCstCofinsCodVenda.Leave += new System.EventHandler(this.txtCstCofinsCod_Leave);
            // 
            // btnNaturezaReceitaCofins
            // 
            this.btnNaturezaReceitaCofins.Enabled = false;
            this.btnNaturezaReceitaCofins.ForeColor = System.Drawing.Color.Transparent;
            this.btnNaturezaReceitaCofins.Image = ((Image)(resources.GetObject("btnNaturezaReceitaCofins.Image")));
            this.btnNaturezaReceitaCofins.Location = new Point(175, 134);
            this.btnNaturezaReceitaCofins.Name = "btnNaturezaReceitaCofins";
            this.btnNaturezaReceitaCofins.Size = new System.Drawing.Size(32, 20);
            this.btnNaturezaReceitaCofins.TabIndex = 22;
            this.btnNaturezaReceitaCofins.Click += new System.EventHandler(this.btnNaturezaReceitaCofins_Click);
            // 
            // lblCstCofinsDescricaoVenda
            // 
            this.lblCstCofinsDescricaoVenda.BorderStyle = BorderStyle.Fixed3D;
            this.lblCstCofinsDescricaoVenda.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCstCofinsDescricaoVenda.Location = new Point(213, 22);
            this.lblCstCofinsDescricaoVenda.Name = "lblCstCofinsDescricaoVenda";
            this.lblCstCofinsDescricaoVenda.Size = new System.Drawing.Size(155, 14);
            this.lblCstCofinsDescricaoVenda.TabIndex = 3;
            // 
            // lblDescNaturezaReceitaCofins
            // 
            this.lblDescNaturezaReceitaCofins.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescNaturezaReceitaCofins.Enabled = false;
            this.lblDescNaturezaReceitaCofins.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
            this.lblDescNaturezaReceitaCofins.Location = new Point(213, 137);
            this.lblDescNaturezaReceitaCofins.Name = "lblDescNaturezaReceitaCofins";
            this.lblDescNaturezaReceitaCofins.Size = new System.Drawing.Size(155, 14);
            this.lblDescNaturezaReceitaCofins.TabIndex = 23;
            // 
            // btnPesqCstCofinsVenda
            // 
            this.btnPesqCstCofinsVenda.Enabled = false;
            this.btnPesqCstCofinsVenda.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqCstCofinsVenda.Image = ((Image)(resources.GetObject("btnPesqCstCofinsVenda.Image")));
            this.btnPesqCstCofinsVenda.Location = new Point(175, 19);
            this.btnPesqCstCofinsVenda.Name = "btnPesqCstCofinsVenda";
            this.btnPesqCstCofinsVenda.Size = new System.Drawing.Size(32, 20);
            this.btnPesqCstCofinsVenda.TabIndex = 2;
            this.btnPesqCstCofinsVenda.Click += new System.EventHandler(this.btnPesqCstCofins_Click);
            // 
            // txtIdNaturezaReceitaCofins
            // 
            this.txtIdNaturezaReceitaCofins.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 688);
            this.txtIdNaturezaReceitaCofins.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdNaturezaReceitaCofins.AutoFormat = false;
            this.txtIdNaturezaReceitaCofins.AutoSelectNextControl = false;
            this.txtIdNaturezaReceitaCofins.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Int16;
            this.txtIdNaturezaReceitaCofins.DestacaValorNegativo = false;
            this.txtIdNaturezaReceitaCofins.Enabled = false;
            this.txtIdNaturezaReceitaCofins.Location = new Point(137, 134);
            this.txtIdNaturezaReceitaCofins.Name = "txtIdNaturezaReceitaCofins";
            this.txtIdNaturezaReceitaCofins.SelectedColor = SystemColors.Info;
            this.txtIdNaturezaReceitaCofins.Size = new System.Drawing.Size(32, 20);
            this.txtIdNaturezaReceitaCofins.TabIndex = 21;
            this.txtIdNaturezaReceitaCofins.TextAlign = HorizontalAlignment.Right;
            this.txtIdNaturezaReceitaCofins.UnSelectedColor = SystemColors.Window;
            this.txtIdNaturezaReceitaCofins.KeyDown += new KeyEventHandler(this.txtIdNaturezaReceitaCofins_KeyDown);
            this.txtIdNaturezaReceitaCofins.Leave += new System.EventHandler(this.txtIdNaturezaReceitaCofins_Leave);
            // 
            // cbTipoCofins
            // 
            this.cbTipoCofins.AutoSize = true;
            this.cbTipoCofins.Location = new Point(6, 67);
            this.cbTipoCofins.Name = "cbTipoCofins";
            this.cbTipoCofins.Size = new System.Drawing.Size(94, 17);
            this.cbTipoCofins.TabIndex = 8;
            this.cbTipoCofins.Text = "Tipo de Cofins";
            this.cbTipoCofins.UseVisualStyleBackColor = true;
            this.cbTipoCofins.CheckedChanged += new System.EventHandler(this.cbTipoCofins_CheckedChanged);
            this.cbTipoCofins.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // btnTipoCredApurCofins
            // 
            this.btnTipoCredApurCofins.Enabled = false;
            this.btnTipoCredApurCofins.ForeColor = System.Drawing.Color.Transparent;
            this.btnTipoCredApurCofins.Image = ((Image)(resources.GetObject("btnTipoCredApurCofins.Image")));
            this.btnTipoCredApurCofins.Location = new Point(175, 111);
            this.btnTipoCredApurCofins.Name = "btnTipoCredApurCofins";
            this.btnTipoCredApurCofins.Size = new System.Drawing.Size(32, 20);
            this.btnTipoCredApurCofins.TabIndex = 18;
            this.btnTipoCredApurCofins.Click += new System.EventHandler(this.btnTipoCredApurCofins_Click);
            // 
            // txtCodTipoCofins
            // 
            this.txtCodTipoCofins.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 707);
            this.txtCodTipoCofins.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodTipoCofins.AutoFormat = false;
            this.txtCodTipoCofins.AutoSelectNextControl = false;
            this.txtCodTipoCofins.DestacaValorNegativo = false;
            this.txtCodTipoCofins.Enabled = false;
            this.txtCodTipoCofins.Location = new Point(137, 65);
            this.txtCodTipoCofins.MaxLength = 3;
            this.txtCodTipoCofins.Name = "txtCodTipoCofins";
            this.txtCodTipoCofins.SelectedColor = SystemColors.Info;
            this.txtCodTipoCofins.Size = new System.Drawing.Size(32, 20);
            this.txtCodTipoCofins.TabIndex = 9;
            this.txtCodTipoCofins.TextAlign = HorizontalAlignment.Right;
            this.txtCodTipoCofins.UnSelectedColor = SystemColors.Window;
            this.txtCodTipoCofins.TextChanged += new System.EventHandler(this.txtCodTipoCofins_TextChanged);
            this.txtCodTipoCofins.KeyDown += new KeyEventHandler(this.txtCodTipoCofins_KeyDown);
            this.txtCodTipoCofins.Leave += new System.EventHandler(this.txtCodTipoCofins_Leave);
            // 
            // lblDescTipoCredApurCofins
            // 
            this.lblDescTipoCredApurCofins.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescTipoCredApurCofins.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
            this.lblDescTipoCredApurCofins.Location = new Point(213, 114);
            this.lblDescTipoCredApurCofins.Name = "lblDescTipoCredApurCofins";
            this.lblDescTipoCredApurCofins.Size = new System.Drawing.Size(155, 14);
            this.lblDescTipoCredApurCofins.TabIndex = 19;
            // 
            // btnPesqTipoCofins
            // 
            this.btnPesqTipoCofins.Enabled = false;
            this.btnPesqTipoCofins.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqTipoCofins.Image = ((Image)(resources.GetObject("btnPesqTipoCofins.Image")));
            this.btnPesqTipoCofins.Location = new Point(175, 65);
            this.btnPesqTipoCofins.Name = "btnPesqTipoCofins";
            this.btnPesqTipoCofins.Size = new System.Drawing.Size(32, 20);
            this.btnPesqTipoCofins.TabIndex = 10;
            this.btnPesqTipoCofins.Click += new System.EventHandler(this.btnPesqTipoCofins_Click);
            // 
            // txtIdTipoCredApurCofins
            // 
            this.txtIdTipoCredApurCofins.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 718);
            this.txtIdTipoCredApurCofins.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdTipoCredApurCofins.AutoFormat = false;
            this.txtIdTipoCredApurCofins.AutoSelectNextControl = false;
            this.txtIdTipoCredApurCofins.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Int16;
            this.txtIdTipoCredApurCofins.DestacaValorNegativo = false;
            this.txtIdTipoCredApurCofins.Enabled = false;
            this.txtIdTipoCredApurCofins.Location = new Point(137, 111);
            this.txtIdTipoCredApurCofins.Name = "txtIdTipoCredApurCofins";
            this.txtIdTipoCredApurCofins.SelectedColor = SystemColors.Info;
            this.txtIdTipoCredApurCofins.Size = new System.Drawing.Size(32, 20);
            this.txtIdTipoCredApurCofins.TabIndex = 17;
            this.txtIdTipoCredApurCofins.TextAlign = HorizontalAlignment.Right;
            this.txtIdTipoCredApurCofins.UnSelectedColor = SystemColors.Window;
            this.txtIdTipoCredApurCofins.KeyDown += new KeyEventHandler(this.txtIdTipoCredApurCofins_KeyDown);
            this.txtIdTipoCredApurCofins.Leave += new System.EventHandler(this.txtIdTipoCredApurCofins_Leave);
            // 
            // lblDescTipoCofins
            // 
            this.lblDescTipoCofins.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescTipoCofins.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescTipoCofins.Location = new Point(213, 68);
            this.lblDescTipoCofins.Name = "lblDescTipoCofins";
            this.lblDescTipoCofins.Size = new System.Drawing.Size(155, 14);
            this.lblDescTipoCofins.TabIndex = 11;
            // 
            // btnBaseCalcCredCofins
            // 
            this.btnBaseCalcCredCofins.Enabled = false;
            this.btnBaseCalcCredCofins.ForeColor = System.Drawing.Color.Transparent;
            this.btnBaseCalcCredCofins.Image = ((Image)(resources.GetObject("btnBaseCalcCredCofins.Image")));
            this.btnBaseCalcCredCofins.Location = new Point(175, 88);
            this.btnBaseCalcCredCofins.Name = "btnBaseCalcCredCofins";
            this.btnBaseCalcCredCofins.Size = new System.Drawing.Size(32, 20);
            this.btnBaseCalcCredCofins.TabIndex = 14;
            this.btnBaseCalcCredCofins.Click += new System.EventHandler(this.btnBaseCalcCredCofins_Click);
            // 
            // chkBaseCalcCredCofins
            // 
            this.chkBaseCalcCredCofins.AutoSize = true;
            this.chkBaseCalcCredCofins.Location = new Point(6, 90);
            this.chkBaseCalcCredCofins.Name = "chkBaseCalcCredCofins";
            this.chkBaseCalcCredCofins.Size = new System.Drawing.Size(129, 17);
            this.chkBaseCalcCredCofins.TabIndex = 12;
            this.chkBaseCalcCredCofins.Text = "Base de Cál. de Créd.";
            this.chkBaseCalcCredCofins.UseVisualStyleBackColor = true;
            this.chkBaseCalcCredCofins.CheckedChanged += new System.EventHandler(this.chkBaseCalcCredCofins_CheckedChanged);
            // 
            // lblDescBaseCalcCredCofins
            // 
            this.lblDescBaseCalcCredCofins.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescBaseCalcCredCofins.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
            this.lblDescBaseCalcCredCofins.Location = new Point(213, 91);
            this.lblDescBaseCalcCredCofins.Name = "lblDescBaseCalcCredCofins";
            this.lblDescBaseCalcCredCofins.Size = new System.Drawing.Size(155, 14);
            this.lblDescBaseCalcCredCofins.TabIndex = 15;
            // 
            // chkTipoCredApurCofins
            // 
            this.chkTipoCredApurCofins.AutoSize = true;
            this.chkTipoCredApurCofins.Location = new Point(6, 113);
            this.chkTipoCredApurCofins.Name = "chkTipoCredApurCofins";
            this.chkTipoCredApurCofins.Size = new System.Drawing.Size(122, 17);
            this.chkTipoCredApurCofins.TabIndex = 16;
            this.chkTipoCredApurCofins.Text = "Tipo créd. apur. per.";
            this.chkTipoCredApurCofins.UseVisualStyleBackColor = true;
            this.chkTipoCredApurCofins.CheckedChanged += new System.EventHandler(this.chkTipoCredApurCofins_CheckedChanged);
            // 
            // chkNaturezaReceitaCofins
            // 
            this.chkNaturezaReceitaCofins.AutoSize = true;
            this.chkNaturezaReceitaCofins.Enabled = false;
            this.chkNaturezaReceitaCofins.Location = new Point(6, 136);
            this.chkNaturezaReceitaCofins.Name = "chkNaturezaReceitaCofins";
            this.chkNaturezaReceitaCofins.Size = new System.Drawing.Size(124, 17);
            this.chkNaturezaReceitaCofins.TabIndex = 20;
            this.chkNaturezaReceitaCofins.Text = "Natureza de Receita";
            this.chkNaturezaReceitaCofins.UseVisualStyleBackColor = true;
            this.chkNaturezaReceitaCofins.CheckedChanged += new System.EventHandler(this.chkNaturezaReceitaCofins_CheckedChanged);
            // 
            // grpPis
            // 
            this.grpPis.Controls.Add(this.txtPercPisCompra);
            this.grpPis.Controls.Add(this.chkPercPisCompra);
            this.grpPis.Controls.Add(this.chkCstPisCompra);
            this.grpPis.Controls.Add(this.txtCstPisCodCompra);
            this.grpPis.Controls.Add(this.btnPesqCstPisCompra);
            this.grpPis.Controls.Add(this.lblCstPisDescricaoCompra);
            this.grpPis.Controls.Add(this.txtPercPis);
            this.grpPis.Controls.Add(this.chkPercPis);
            this.grpPis.Controls.Add(this.btnNaturezaReceitaPis);
            this.grpPis.Controls.Add(this.lblDescNaturezaReceitaPis);
            this.grpPis.Controls.Add(this.txtIdNaturezaReceitaPis);
            this.grpPis.Controls.Add(this.btnTipoCredApurPis);
            this.grpPis.Controls.Add(this.lblDescTipoCredApurPis);
            this.grpPis.Controls.Add(this.txtIdTipoCredApurPis);
            this.grpPis.Controls.Add(this.btnBaseCalcCredPis);
            this.grpPis.Controls.Add(this.lblDescBaseCalcCredPis);
            this.grpPis.Controls.Add(this.txtIdBaseCalcCredPis);
            this.grpPis.Controls.Add(this.chkNaturezaReceitaPis);
            this.grpPis.Controls.Add(this.chkTipoCredApurPis);
            this.grpPis.Controls.Add(this.chkBaseCalcCredPis);
            this.grpPis.Controls.Add(this.chkCstPisVenda);
            this.grpPis.Controls.Add(this.txtCstPisCodVenda);
            this.grpPis.Controls.Add(this.btnPesqCstPisVenda);
            this.grpPis.Controls.Add(this.lblCstPisDescricaoVenda);
            this.grpPis.Controls.Add(this.cbTipoPis);
            this.grpPis.Controls.Add(this.txtCodTipoPis);
            this.grpPis.Controls.Add(this.btnPesqTipoPis);
            this.grpPis.Controls.Add(this.lblDescTipoPis);
            this.grpPis.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.grpPis.Location = new Point(376, 3);
            this.grpPis.Name = "grpPis";
            this.grpPis.Size = new System.Drawing.Size(376, 184);
            this.grpPis.TabIndex = 74;
            this.grpPis.TabStop = false;
            this.grpPis.Text = "PIS";
            // 
            // txtPercPisCompra
            // 
            this.txtPercPisCompra.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 742);
            this.txtPercPisCompra.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPercPisCompra.AutoSelectNextControl = false;
            this.txtPercPisCompra.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtPercPisCompra.DestacaValorNegativo = false;
            this.txtPercPisCompra.Enabled = false;
            this.txtPercPisCompra.Location = new Point(322, 156);
            this.txtPercPisCompra.Name = "txtPercPisCompra";
            this.txtPercPisCompra.SelectedColor = SystemColors.Info;
            this.txtPercPisCompra.Size = new System.Drawing.Size(46, 20);
            this.txtPercPisCompra.TabIndex = 27;
            this.txtPercPisCompra.Text = "0,00";
            this.txtPercPisCompra.TextAlign = HorizontalAlignment.Right;
            this.txtPercPisCompra.UnSelectedColor = SystemColors.Window;
            // 
            // chkPercPisCompra
            // 
            this.chkPercPisCompra.AutoSize = true;
            this.chkPercPisCompra.Location = new Point(200, 157);
            this.chkPercPisCompra.Name = "chkPercPisCompra";
            this.chkPercPisCompra.Size = new System.Drawing.Size(116, 17);
            this.chkPercPisCompra.TabIndex = 26;
            this.chkPercPisCompra.Text = "% Alíquota Compra";
            this.chkPercPisCompra.UseVisualStyleBackColor = true;
            this.chkPercPisCompra.CheckedChanged += new System.EventHandler(this.chkPercPisCompra_CheckedChanged);
            // 
            // chkCstPisCompra
            // 
            this.chkCstPisCompra.AutoSize = true;
            this.chkCstPisCompra.Location = new Point(6, 44);
            this.chkCstPisCompra.Name = "chkCstPisCompra";
            this.chkCstPisCompra.Size = new System.Drawing.Size(101, 17);
            this.chkCstPisCompra.TabIndex = 4;
            this.chkCstPisCompra.Text = "CST de Compra";
            this.chkCstPisCompra.UseVisualStyleBackColor = true;
            this.chkCstPisCompra.CheckedChanged += new System.EventHandler(this.chkCstPisCompra_CheckedChanged);
            // 
            // txtCstPisCodCompra
            // 
            this.txtCstPisCodCompra.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 762);
            this.txtCstPisCodCompra.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCstPisCodCompra.AutoFormat = false;
            this.txtCstPisCodCompra.AutoSelectNextControl = false;
            this.txtCstPisCodCompra.DestacaValorNegativo = false;
            this.txtCstPisCodCompra.Enabled = false;
            this.txtCstPisCodCompra.Location = new Point(137, 42);
            this.txtCstPisCodCompra.MaxLength = 3;
            this.txtCstPisCodCompra.Name = "txtCstPisCodCompra";
            this.txtCstPisCodCompra.SelectedColor = SystemColors.Info;
            this.txtCstPisCodCompra.Size = new System.Drawing.Size(32, 20);
            this.txtCstPisCodCompra.TabIndex = 5;
            this.txtCstPisCodCompra.TextAlign = HorizontalAlignment.Right;
            this.txtCstPisCodCompra.UnSelectedColor = SystemColors.Window;
            this.txtCstPisCodCompra.TextChanged += new System.EventHandler(this.txtCstPisCodEntrada_TextChanged);
            this.txtCstPisCodCompra.KeyDown += new KeyEventHandler(this.txtCstPisCodEntrada_KeyDown);
            this.txtCstPisCodCompra.Leave += new System.EventHandler(this.txtCstPisCodEntrada_Leave);
            // 
            // btnPesqCstPisCompra
            // 
            this.btnPesqCstPisCompra.Enabled = false;
            this.btnPesqCstPisCompra.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqCstPisCompra.Image = ((Image)(resources.GetObject("btnPesqCstPisCompra.Image")));
            this.btnPesqCstPisCompra.Location = new Point(175, 42);
            this.btnPesqCstPisCompra.Name = "btnPesqCstPisCompra";
            this.btnPesqCstPisCompra.Size = new System.Drawing.Size(32, 20);
            this.btnPesqCstPisCompra.TabIndex = 6;
            this.btnPesqCstPisCompra.Click += new System.EventHandler(this.btnPesqCstPisEntrada_Click);
            // 
            // lblCstPisDescricaoCompra
            // 
            this.lblCstPisDescricaoCompra.BorderStyle = BorderStyle.Fixed3D;
            this.lblCstPisDescricaoCompra.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCstPisDescricaoCompra.Location = new Point(213, 45);
            this.lblCstPisDescricaoCompra.Name = "lblCstPisDescricaoCompra";
            this.lblCstPisDescricaoCompra.Size = new System.Drawing.Size(155, 14);
            this.lblCstPisDescricaoCompra.TabIndex = 7;
            // 
            // txtPercPis
            // 
            this.txtPercPis.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 773);
            this.txtPercPis.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtPercPis.AutoSelectNextControl = false;
            this.txtPercPis.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtPercPis.DestacaValorNegativo = false;
            this.txtPercPis.Enabled = false;
            this.txtPercPis.Location = new Point(123, 157);
            this.txtPercPis.Name = "txtPercPis";
            this.txtPercPis.SelectedColor = SystemColors.Info;
            this.txtPercPis.Size = new System.Drawing.Size(46, 20);
            this.txtPercPis.TabIndex = 25;
            this.txtPercPis.Text = "0,00";
            this.txtPercPis.TextAlign = HorizontalAlignment.Right;
            this.txtPercPis.UnSelectedColor = SystemColors.Window;
            this.txtPercPis.KeyDown += new KeyEventHandler(this.txtPercPis_KeyDown);
            // 
            // chkPercPis
            // 
            this.chkPercPis.AutoSize = true;
            this.chkPercPis.Location = new Point(6, 159);
            this.chkPercPis.Name = "chkPercPis";
            this.chkPercPis.Size = new System.Drawing.Size(111, 17);
            this.chkPercPis.TabIndex = 24;
            this.chkPercPis.Text = "% Alíquota Venda";
            this.chkPercPis.UseVisualStyleBackColor = true;
            this.chkPercPis.CheckedChanged += new System.EventHandler(this.chkPercPis_CheckedChanged);
            // 
            // btnNaturezaReceitaPis
            // 
            this.btnNaturezaReceitaPis.Enabled = false;
            this.btnNaturezaReceitaPis.ForeColor = System.Drawing.Color.Transparent;
            this.btnNaturezaReceitaPis.Image = ((Image)(resources.GetObject("btnNaturezaReceitaPis.Image")));
            this.btnNaturezaReceitaPis.Location = new Point(175, 134);
            this.btnNaturezaReceitaPis.Name = "btnNaturezaReceitaPis";
            this.btnNaturezaReceitaPis.Size = new System.Drawing.Size(32, 20);
            this.btnNaturezaReceitaPis.TabIndex = 22;
            this.btnNaturezaReceitaPis.Click += new System.EventHandler(this.btnNaturezaReceitaPis_Click);
            // 
            // lblDescNaturezaReceitaPis
            // 
            this.lblDescNaturezaReceitaPis.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescNaturezaReceitaPis.Enabled = false;
            this.lblDescNaturezaReceitaPis.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
            this.lblDescNaturezaReceitaPis.Location = new Point(213, 137);
            this.lblDescNaturezaReceitaPis.Name = "lblDescNaturezaReceitaPis";
            this.lblDescNaturezaReceitaPis.Size = new System.Drawing.Size(155, 14);
            this.lblDescNaturezaReceitaPis.TabIndex = 23;
            // 
            // txtIdNaturezaReceitaPis
            // 
            this.txtIdNaturezaReceitaPis.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 788);
            this.txtIdNaturezaReceitaPis.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdNaturezaReceitaPis.AutoFormat = false;
            this.txtIdNaturezaReceitaPis.AutoSelectNextControl = false;
            this.txtIdNaturezaReceitaPis.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Int16;
            this.txtIdNaturezaReceitaPis.DestacaValorNegativo = false;
            this.txtIdNaturezaReceitaPis.Enabled = false;
            this.txtIdNaturezaReceitaPis.Location = new Point(137, 134);
            this.txtIdNaturezaReceitaPis.Name = "txtIdNaturezaReceitaPis";
            this.txtIdNaturezaReceitaPis.SelectedColor = SystemColors.Info;
            this.txtIdNaturezaReceitaPis.Size = new System.Drawing.Size(32, 20);
            this.txtIdNaturezaReceitaPis.TabIndex = 21;
            this.txtIdNaturezaReceitaPis.TextAlign = HorizontalAlignment.Right;
            this.txtIdNaturezaReceitaPis.UnSelectedColor = SystemColors.Window;
            this.txtIdNaturezaReceitaPis.KeyDown += new KeyEventHandler(this.txtIdNaturezaReceitaPis_KeyDown);
            this.txtIdNaturezaReceitaPis.Leave += new System.EventHandler(this.txtIdNaturezaReceitaPis_Leave);
            // 
            // btnTipoCredApurPis
            // 
            this.btnTipoCredApurPis.Enabled = false;
            this.btnTipoCredApurPis.ForeColor = System.Drawing.Color.Transparent;
            this.btnTipoCredApurPis.Image = ((Image)(resources.GetObject("btnTipoCredApurPis.Image")));
            this.btnTipoCredApurPis.Location = new Point(175, 111);
            this.btnTipoCredApurPis.Name = "btnTipoCredApurPis";
            this.btnTipoCredApurPis.Size = new System.Drawing.Size(32, 20);
            this.btnTipoCredApurPis.TabIndex = 18;
            this.btnTipoCredApurPis.Click += new System.EventHandler(this.btnTipoCredApurPis_Click);
            // 
            // lblDescTipoCredApurPis
            // 
            this.lblDescTipoCredApurPis.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescTipoCredApurPis.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
            this.lblDescTipoCredApurPis.Location = new Point(213, 114);
            this.lblDescTipoCredApurPis.Name = "lblDescTipoCredApurPis";
            this.lblDescTipoCredApurPis.Size = new System.Drawing.Size(155, 14);
            this.lblDescTipoCredApurPis.TabIndex = 19;
            // 
            // txtIdTipoCredApurPis
            // 
            this.txtIdTipoCredApurPis.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 812);
            this.txtIdTipoCredApurPis.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdTipoCredApurPis.AutoFormat = false;
            this.txtIdTipoCredApurPis.AutoSelectNextControl = false;
            this.txtIdTipoCredApurPis.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Int16;
            this.txtIdTipoCredApurPis.DestacaValorNegativo = false;
            this.txtIdTipoCredApurPis.Enabled = false;
            this.txtIdTipoCredApurPis.Location = new Point(137, 111);
            this.txtIdTipoCredApurPis.Name = "txtIdTipoCredApurPis";
            this.txtIdTipoCredApurPis.SelectedColor = SystemColors.Info;
            this.txtIdTipoCredApurPis.Size = new System.Drawing.Size(32, 20);
            this.txtIdTipoCredApurPis.TabIndex = 17;
            this.txtIdTipoCredApurPis.TextAlign = HorizontalAlignment.Right;
            this.txtIdTipoCredApurPis.UnSelectedColor = SystemColors.Window;
            this.txtIdTipoCredApurPis.KeyDown += new KeyEventHandler(this.txtIdTipoCredApurPis_KeyDown);
            this.txtIdTipoCredApurPis.Leave += new System.EventHandler(this.txtIdTipoCredApurPis_Leave);
            // 
            // btnBaseCalcCredPis
            // 
            this.btnBaseCalcCredPis.Enabled = false;
            this.btnBaseCalcCredPis.ForeColor = System.Drawing.Color.Transparent;
            this.btnBaseCalcCredPis.Image = ((Image)(resources.GetObject("btnBaseCalcCredPis.Image")));
            this.btnBaseCalcCredPis.Location = new Point(175, 88);
            this.btnBaseCalcCredPis.Name = "btnBaseCalcCredPis";
            this.btnBaseCalcCredPis.Size = new System.Drawing.Size(32, 20);
            this.btnBaseCalcCredPis.TabIndex = 14;
            this.btnBaseCalcCredPis.Click += new System.EventHandler(this.btnBaseCalcCredPis_Click);
            // 
            // lblDescBaseCalcCredPis
            // 
            this.lblDescBaseCalcCredPis.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescBaseCalcCredPis.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
            this.lblDescBaseCalcCredPis.Location = new Point(213, 91);
            this.lblDescBaseCalcCredPis.Name = "lblDescBaseCalcCredPis";
            this.lblDescBaseCalcCredPis.Size = new System.Drawing.Size(155, 14);
            this.lblDescBaseCalcCredPis.TabIndex = 15;
            // 
            // txtIdBaseCalcCredPis
            // 
            this.txtIdBaseCalcCredPis.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 823);
            this.txtIdBaseCalcCredPis.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIdBaseCalcCredPis.AutoFormat = false;
            this.txtIdBaseCalcCredPis.AutoSelectNextControl = false;
            this.txtIdBaseCalcCredPis.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Int16;
            this.txtIdBaseCalcCredPis.DestacaValorNegativo = false;
            this.txtIdBaseCalcCredPis.Enabled = false;
            this.txtIdBaseCalcCredPis.Location = new Point(137, 88);
            this.txtIdBaseCalcCredPis.Name = "txtIdBaseCalcCredPis";
            this.txtIdBaseCalcCredPis.SelectedColor = SystemColors.Info;
            this.txtIdBaseCalcCredPis.Size = new System.Drawing.Size(32, 20);
            this.txtIdBaseCalcCredPis.TabIndex = 13;
            this.txtIdBaseCalcCredPis.TextAlign = HorizontalAlignment.Right;
            this.txtIdBaseCalcCredPis.UnSelectedColor = SystemColors.Window;
            this.txtIdBaseCalcCredPis.KeyDown += new KeyEventHandler(this.txtIdBaseCalcCredPis_KeyDown);
            this.txtIdBaseCalcCredPis.Leave += new System.EventHandler(this.txtIdBaseCalcCredPis_Leave);
            // 
            // chkNaturezaReceitaPis
            // 
            this.chkNaturezaReceitaPis.AutoSize = true;
            this.chkNaturezaReceitaPis.Enabled = false;
            this.chkNaturezaReceitaPis.Location = new Point(6, 136);
            this.chkNaturezaReceitaPis.Name = "chkNaturezaReceitaPis";
            this.chkNaturezaReceitaPis.Size = new System.Drawing.Size(124, 17);
            this.chkNaturezaReceitaPis.TabIndex = 20;
            this.chkNaturezaReceitaPis.Text = "Natureza de Receita";
            this.chkNaturezaReceitaPis.UseVisualStyleBackColor = true;
            this.chkNaturezaReceitaPis.CheckedChanged += new System.EventHandler(this.chkNaturezaReceitaPis_CheckedChanged);
            // 
            // chkTipoCredApurPis
            // 
            this.chkTipoCredApurPis.AutoSize = true;
            this.chkTipoCredApurPis.Location = new Point(6, 113);
            this.chkTipoCredApurPis.Name = "chkTipoCredApurPis";
            this.chkTipoCredApurPis.Size = new System.Drawing.Size(122, 17);
            this.chkTipoCredApurPis.TabIndex = 16;
            this.chkTipoCredApurPis.Text = "Tipo créd. apur. per.";
            this.chkTipoCredApurPis.UseVisualStyleBackColor = true;
            this.chkTipoCredApurPis.CheckedChanged += new System.EventHandler(this.chkTipoCredApurPis_CheckedChanged);
            // 
            // chkBaseCalcCredPis
            // 
            this.chkBaseCalcCredPis.AutoSize = true;
            this.chkBaseCalcCredPis.Location = new Point(6, 90);
            this.chkBaseCalcCredPis.Name = "chkBaseCalcCredPis";
            this.chkBaseCalcCredPis.Size = new System.Drawing.Size(129, 17);
            this.chkBaseCalcCredPis.TabIndex = 12;
            this.chkBaseCalcCredPis.Text = "Base de Cál. de Créd.";
            this.chkBaseCalcCredPis.UseVisualStyleBackColor = true;
            this.chkBaseCalcCredPis.CheckedChanged += new System.EventHandler(this.chkBaseCalcCredPis_CheckedChanged);
            // 
            // chkCstPisVenda
            // 
            this.chkCstPisVenda.AutoSize = true;
            this.chkCstPisVenda.Location = new Point(6, 21);
            this.chkCstPisVenda.Name = "chkCstPisVenda";
            this.chkCstPisVenda.Size = new System.Drawing.Size(96, 17);
            this.chkCstPisVenda.TabIndex = 0;
            this.chkCstPisVenda.Text = "CST de Venda";
            this.chkCstPisVenda.UseVisualStyleBackColor = true;
            this.chkCstPisVenda.CheckedChanged += new System.EventHandler(this.chkCstPisVenda_CheckedChanged);
            // 
            // txtCstPisCodVenda
            // 
            this.txtCstPisCodVenda.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 880);
            this.txtCstPisCodVenda.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCstPisCodVenda.AutoFormat = false;
            this.txtCstPisCodVenda.AutoSelectNextControl = false;
            this.txtCstPisCodVenda.DestacaValorNegativo = false;
            this.txtCstPisCodVenda.Enabled = false;
            this.txtCstPisCodVenda.Location = new Point(137, 19);
            this.txtCstPisCodVenda.MaxLength = 3;
            this.txtCstPisCodVenda.Name = "txtCstPisCodVenda";
            this.txtCstPisCodVenda.SelectedColor = SystemColors.Info;
            this.txtCstPisCodVenda.Size = new System.Drawing.Size(32, 20);
            this.txtCstPisCodVenda.TabIndex = 1;
            this.txtCstPisCodVenda.TextAlign = HorizontalAlignment.Right;
            this.txtCstPisCodVenda.UnSelectedColor = SystemColors.Window;
            this.txtCstPisCodVenda.TextChanged += new System.EventHandler(this.txtCstPisCod_TextChanged);
            this.txtCstPisCodVenda.KeyDown += new KeyEventHandler(this.txtCstPisCod_KeyDown);
            this.txtCstPisCodVenda.Leave += new System.EventHandler(this.txtCstPisCod_Leave);
            // 
            // btnPesqCstPisVenda
            // 
            this.btnPesqCstPisVenda.Enabled = false;
            this.btnPesqCstPisVenda.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqCstPisVenda.Image = ((Image)(resources.GetObject("btnPesqCstPisVenda.Image")));
            this.btnPesqCstPisVenda.Location = new Point(175, 19);
            this.btnPesqCstPisVenda.Name = "btnPesqCstPisVenda";
            this.btnPesqCstPisVenda.Size = new System.Drawing.Size(32, 20);
            this.btnPesqCstPisVenda.TabIndex = 2;
            this.btnPesqCstPisVenda.Click += new System.EventHandler(this.btnPesqCstPis_Click);
            // 
            // lblCstPisDescricaoVenda
            // 
            this.lblCstPisDescricaoVenda.BorderStyle = BorderStyle.Fixed3D;
            this.lblCstPisDescricaoVenda.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCstPisDescricaoVenda.Location = new Point(213, 22);
            this.lblCstPisDescricaoVenda.Name = "lblCstPisDescricaoVenda";
            this.lblCstPisDescricaoVenda.Size = new System.Drawing.Size(155, 14);
            this.lblCstPisDescricaoVenda.TabIndex = 3;
            // 
            // cbTipoPis
            // 
            this.cbTipoPis.AutoSize = true;
            this.cbTipoPis.Location = new Point(6, 67);
            this.cbTipoPis.Name = "cbTipoPis";
            this.cbTipoPis.Size = new System.Drawing.Size(82, 17);
            this.cbTipoPis.TabIndex = 8;
            this.cbTipoPis.Text = "Tipo de PIS";
            this.cbTipoPis.UseVisualStyleBackColor = true;
            this.cbTipoPis.CheckedChanged += new System.EventHandler(this.cbTipoPis_CheckedChanged);
            this.cbTipoPis.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // txtCodTipoPis
            // 
            this.txtCodTipoPis.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 895);
            this.txtCodTipoPis.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodTipoPis.AutoFormat = false;
            this.txtCodTipoPis.AutoSelectNextControl = false;
            this.txtCodTipoPis.DestacaValorNegativo = false;
            this.txtCodTipoPis.Enabled = false;
            this.txtCodTipoPis.Location = new Point(137, 65);
            this.txtCodTipoPis.MaxLength = 3;
            this.txtCodTipoPis.Name = "txtCodTipoPis";
            this.txtCodTipoPis.SelectedColor = SystemColors.Info;
            this.txtCodTipoPis.Size = new System.Drawing.Size(32, 20);
            this.txtCodTipoPis.TabIndex = 9;
            this.txtCodTipoPis.TextAlign = HorizontalAlignment.Right;
            this.txtCodTipoPis.UnSelectedColor = SystemColors.Window;
            this.txtCodTipoPis.TextChanged += new System.EventHandler(this.txtCodTipoPis_TextChanged);
            this.txtCodTipoPis.KeyDown += new KeyEventHandler(this.txtCodTipoPis_KeyDown);
            this.txtCodTipoPis.Leave += new System.EventHandler(this.txtCodTipoPis_Leave);
            // 
            // btnPesqTipoPis
            // 
            this.btnPesqTipoPis.Enabled = false;
            this.btnPesqTipoPis.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqTipoPis.Image = ((Image)(resources.GetObject("btnPesqTipoPis.Image")));
            this.btnPesqTipoPis.Location = new Point(175, 65);
            this.btnPesqTipoPis.Name = "btnPesqTipoPis";
            this.btnPesqTipoPis.Size = new System.Drawing.Size(32, 20);
            this.btnPesqTipoPis.TabIndex = 10;
            this.btnPesqTipoPis.Click += new System.EventHandler(this.btnPesqTipoPis_Click);
            // 
            // lblDescTipoPis
            // 
            this.lblDescTipoPis.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescTipoPis.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescTipoPis.Location = new Point(213, 68);
            this.lblDescTipoPis.Name = "lblDescTipoPis";
            this.lblDescTipoPis.Size = new System.Drawing.Size(155, 14);
            this.lblDescTipoPis.TabIndex = 11;
            // 
            // lblDescTributacaoSimplesNacional
            // 
            this.lblDescTributacaoSimplesNacional.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescTributacaoSimplesNacional.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescTributacaoSimplesNacional.Location = new Point(198, 251);
            this.lblDescTributacaoSimplesNacional.Name = "lblDescTributacaoSimplesNacional";
            this.lblDescTributacaoSimplesNacional.Size = new System.Drawing.Size(155, 14);
            this.lblDescTributacaoSimplesNacional.TabIndex = 39;
            // 
            // btnPesqTributacaoSimplesNacional
            // 
            this.btnPesqTributacaoSimplesNacional.Enabled = false;
            this.btnPesqTributacaoSimplesNacional.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqTributacaoSimplesNacional.Image = ((Image)(resources.GetObject("btnPesqTributacaoSimplesNacional.Image")));
            this.btnPesqTributacaoSimplesNacional.Location = new Point(160, 248);
            this.btnPesqTributacaoSimplesNacional.Name = "btnPesqTributacaoSimplesNacional";
            this.btnPesqTributacaoSimplesNacional.Size = new System.Drawing.Size(32, 20);
            this.btnPesqTributacaoSimplesNacional.TabIndex = 38;
            this.btnPesqTributacaoSimplesNacional.Click += new System.EventHandler(this.btnPesqTributacaoSimplesNacional_Click);
            // 
            // txtCodTributacaoSimplesNacional
            // 
            this.txtCodTributacaoSimplesNacional.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 923);
            this.txtCodTributacaoSimplesNacional.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodTributacaoSimplesNacional.AutoFormat = false;
            this.txtCodTributacaoSimplesNacional.AutoSelectNextControl = false;
            this.txtCodTributacaoSimplesNacional.DestacaValorNegativo = false;
            this.txtCodTributacaoSimplesNacional.Enabled = false;
            this.txtCodTributacaoSimplesNacional.Location = new Point(122, 248);
            this.txtCodTributacaoSimplesNacional.MaxLength = 3;
            this.txtCodTributacaoSimplesNacional.Name = "txtCodTributacaoSimplesNacional";
            this.txtCodTributacaoSimplesNacional.SelectedColor = SystemColors.Info;
            this.txtCodTributacaoSimplesNacional.Size = new System.Drawing.Size(32, 20);
            this.txtCodTributacaoSimplesNacional.TabIndex = 37;
            this.txtCodTributacaoSimplesNacional.TextAlign = HorizontalAlignment.Right;
            this.txtCodTributacaoSimplesNacional.UnSelectedColor = SystemColors.Window;
            this.txtCodTributacaoSimplesNacional.TextChanged += new System.EventHandler(this.txtCodTributacaoSimplesNacional_TextChanged);
            this.txtCodTributacaoSimplesNacional.KeyDown += new KeyEventHandler(this.txtCodTributacaoSimplesNacional_KeyDown);
            this.txtCodTributacaoSimplesNacional.Leave += new System.EventHandler(this.txtCodTributacaoSimplesNacional_Leave);
            // 
            // cbTributacaoSimplesNacional
            // 
            this.cbTributacaoSimplesNacional.AutoSize = true;
            this.cbTributacaoSimplesNacional.Location = new Point(3, 243);
            this.cbTributacaoSimplesNacional.Name = "cbTributacaoSimplesNacional";
            this.cbTributacaoSimplesNacional.Size = new System.Drawing.Size(113, 30);
            this.cbTributacaoSimplesNacional.TabIndex = 36;
            this.cbTributacaoSimplesNacional.Text = "Tributação \r\n(Simples Nacional)";
            this.cbTributacaoSimplesNacional.UseVisualStyleBackColor = true;
            this.cbTributacaoSimplesNacional.CheckedChanged += new System.EventHandler(this.cbTributacaoSimplesNacional_CheckedChanged);
            this.cbTributacaoSimplesNacional.KeyDown += new KeyEventHandler(this.cbTributacaoSimplesNacional_KeyDown);
            // 
            // lblDescricaoNCM
            // 
            this.lblDescricaoNCM.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescricaoNCM.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescricaoNCM.Location = new Point(198, 382);
            this.lblDescricaoNCM.Name = "lblDescricaoNCM";
            this.lblDescricaoNCM.Size = new System.Drawing.Size(155, 14);
            this.lblDescricaoNCM.TabIndex = 59;
            // 
            // btnPesquisaNCM
            // 
            this.btnPesquisaNCM.Enabled = false;
            this.btnPesquisaNCM.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesquisaNCM.Image = ((Image)(resources.GetObject("btnPesquisaNCM.Image")));
            this.btnPesquisaNCM.Location = new Point(160, 379);
            this.btnPesquisaNCM.Name = "btnPesquisaNCM";
            this.btnPesquisaNCM.Size = new System.Drawing.Size(32, 20);
            this.btnPesquisaNCM.TabIndex = 58;
            this.btnPesquisaNCM.Click += new System.EventHandler(this.btnPesquisaNCM_Click);
            // 
            // txtCodNCM
            // 
            this.txtCodNCM.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 948);
            this.txtCodNCM.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodNCM.AutoFormat = false;
            this.txtCodNCM.AutoSelectNextControl = false;
            this.txtCodNCM.DestacaValorNegativo = false;
            this.txtCodNCM.Enabled = false;
            this.txtCodNCM.Location = new Point(87, 378);
            this.txtCodNCM.MaxLength = 40;
            this.txtCodNCM.Name = "txtCodNCM";
            this.txtCodNCM.SelectedColor = SystemColors.Info;
            this.txtCodNCM.Size = new System.Drawing.Size(67, 20);
            this.txtCodNCM.TabIndex = 57;
            this.txtCodNCM.TextAlign = HorizontalAlignment.Right;
            this.txtCodNCM.UnSelectedColor = SystemColors.Window;
            this.txtCodNCM.TextChanged += new System.EventHandler(this.txtCodNCM_TextChanged);
            this.txtCodNCM.KeyDown += new KeyEventHandler(this.txtCodNCM_KeyDown);
            this.txtCodNCM.Leave += new System.EventHandler(this.txtCodNCM_Leave);
            // 
            // chkCodNcm
            // 
            this.chkCodNcm.AutoSize = true;
            this.chkCodNcm.Location = new Point(3, 380);
            this.chkCodNcm.Name = "chkCodNcm";
            this.chkCodNcm.Size = new System.Drawing.Size(72, 17);
            this.chkCodNcm.TabIndex = 56;
            this.chkCodNcm.Text = "Cód.NCM";
            this.chkCodNcm.UseVisualStyleBackColor = true;
            this.chkCodNcm.CheckedChanged += new System.EventHandler(this.chkCodNcm_CheckedChanged);
            // 
            // label5
            // 
            this.label5.BorderStyle = BorderStyle.Fixed3D;
            this.label5.Location = new Point(364, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(2, 595);
            this.label5.TabIndex = 76;
            this.label5.Text = "label5";
            // 
            // txtGrupoFiscal
            // 
            this.txtGrupoFiscal.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 959);
            this.txtGrupoFiscal.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtGrupoFiscal.AutoFormat = false;
            this.txtGrupoFiscal.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Int16;
            this.txtGrupoFiscal.CharacterCasing = CharacterCasing.Upper;
            this.txtGrupoFiscal.DestacaValorNegativo = false;
            this.txtGrupoFiscal.Enabled = false;
            this.txtGrupoFiscal.Location = new Point(698, 505);
            this.txtGrupoFiscal.MaxLength = 20;
            this.txtGrupoFiscal.Name = "txtGrupoFiscal";
            this.txtGrupoFiscal.SelectedColor = SystemColors.Info;
            this.txtGrupoFiscal.Size = new System.Drawing.Size(46, 20);
            this.txtGrupoFiscal.TabIndex = 9;
            this.txtGrupoFiscal.TextAlign = HorizontalAlignment.Right;
            this.txtGrupoFiscal.UnSelectedColor = SystemColors.Window;
            // 
            // cbCodGrupoFiscal
            // 
            this.cbCodGrupoFiscal.AutoSize = true;
            this.cbCodGrupoFiscal.Location = new Point(581, 507);
            this.cbCodGrupoFiscal.Name = "cbCodGrupoFiscal";
            this.cbCodGrupoFiscal.Size = new System.Drawing.Size(85, 17);
            this.cbCodGrupoFiscal.TabIndex = 93;
            this.cbCodGrupoFiscal.Text = "Grupo Fiscal";
            this.cbCodGrupoFiscal.UseVisualStyleBackColor = true;
            this.cbCodGrupoFiscal.CheckedChanged += new System.EventHandler(this.cbCodGrupoFiscal_CheckedChanged);
            // 
            // lblAliquotaECF
            // 
            this.lblAliquotaECF.BorderStyle = BorderStyle.Fixed3D;
            this.lblAliquotaECF.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblAliquotaECF.Location = new Point(198, 330);
            this.lblAliquotaECF.Name = "lblAliquotaECF";
            this.lblAliquotaECF.Size = new System.Drawing.Size(155, 14);
            this.lblAliquotaECF.TabIndex = 51;
            // 
            // btnAliquotaECF
            // 
            this.btnAliquotaECF.Enabled = false;
            this.btnAliquotaECF.ForeColor = System.Drawing.Color.Transparent;
            this.btnAliquotaECF.Image = ((Image)(resources.GetObject("btnAliquotaECF.Image")));
            this.btnAliquotaECF.Location = new Point(160, 327);
            this.btnAliquotaECF.Name = "btnAliquotaECF";
            this.btnAliquotaECF.Size = new System.Drawing.Size(32, 20);
            this.btnAliquotaECF.TabIndex = 50;
            this.btnAliquotaECF.Click += new System.EventHandler(this.btnAliquotaECF_Click);
            // 
            // txtCodAliquotaECF
            // 
            this.txtCodAliquotaECF.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 45, 973);
            this.txtCodAliquotaECF.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodAliquotaECF.AutoFormat = false;
            this.txtCodAliquotaECF.AutoSelectNextControl = false;
            this.txtCodAliquotaECF.DestacaValorNegativo = false;
            this.txtCodAliquotaECF.Enabled = false;
            this.txtCodAliquotaECF.Location = new Point(122, 326);
            this.txtCodAliquotaECF.MaxLength = 3;
            this.txtCodAliquotaECF.Name = "txtCodAliquotaECF";
            this.txtCodAliquotaECF.SelectedColor = SystemColors.Info;
            this.txtCodAliquotaECF.Size = new System.Drawing.Size(32, 20);
            this.txtCodAliquotaECF.TabIndex = 49;
            this.txtCodAliquotaECF.TextAlign = HorizontalAlignment.Right;
            this.txtCodAliquotaECF.UnSelectedColor = SystemColors.Window;
            this.txtCodAliquotaECF.TextChanged += new System.EventHandler(this.txtCodAliquotaECF_TextChanged);
            this.txtCodAliquotaECF.KeyDown += new KeyEventHandler(this.txtCodAliquotaECF_KeyDown);
            this.txtCodAliquotaECF.Leave += new System.EventHandler(this.txtCodAliquotaECF_Leave);
            // 
            // cbAliquotaECF
            // 
            this.cbAliquotaECF.AutoSize = true;
            this.cbAliquotaECF.Location = new Point(3, 328);
            this.cbAliquotaECF.Name = "cbAliquotaECF";
            this.cbAliquotaECF.Size = new System.Drawing.Size(89, 17);
            this.cbAliquotaECF.TabIndex = 48;
            this.cbAliquotaECF.Text = "Alíquota ECF";
            this.cbAliquotaECF.UseVisualStyleBackColor = true;
            this.cbAliquotaECF.CheckedChanged += new System.EventHandler(this.cbAliquotaECF_CheckedChanged);
            // 
            // cbPedeReceita
            // 
            this.cbPedeReceita.AutoCheck = false;
            this.cbPedeReceita.AutoSize = true;
            this.cbPedeReceita.Checked = true;
            this.cbPedeReceita.CheckState = CheckState.Indeterminate;
            this.cbPedeReceita.Location = new Point(122, 528);
            this.cbPedeReceita.Name = "cbPedeReceita";
            this.cbPedeReceita.Size = new System.Drawing.Size(91, 17);
            this.cbPedeReceita.TabIndex = 67;
            this.cbPedeReceita.Text = "Pede Receita";
            this.cbPedeReceita.UseVisualStyleBackColor = true;
            this.cbPedeReceita.Click += new System.EventHandler(this.cb_Click);
            // 
            // cbPedeNRSerie
            // 
            this.cbPedeNRSerie.AutoCheck = false;
            this.cbPedeNRSerie.AutoSize = true;
            this.cbPedeNRSerie.Checked = true;
            this.cbPedeNRSerie.CheckState = CheckState.Indeterminate;
            this.cbPedeNRSerie.Location = new Point(122, 505);
            this.cbPedeNRSerie.Name = "cbPedeNRSerie";
            this.cbPedeNRSerie.Size = new System.Drawing.Size(108, 17);
            this.cbPedeNRSerie.TabIndex = 66;
            this.cbPedeNRSerie.Text = "Pede Nº de Série";
            this.cbPedeNRSerie.UseVisualStyleBackColor = true;
            this.cbPedeNRSerie.Click += new System.EventHandler(this.cb_Click);
            // 
            // cbGeraProdAux
            // 
            this.cbGeraProdAux.AutoCheck = false;
            this.cbGeraProdAux.AutoSize = true;
            this.cbGeraProdAux.Checked = true;
            this.cbGeraProdAux.CheckState = CheckState.Indeterminate;
            this.cbGeraProdAux.Location = new Point(123, 459);
            this.cbGeraProdAux.Name = "cbGeraProdAux";
            this.cbGeraProdAux.Size = new System.Drawing.Size(101, 17);
            this.cbGeraProdAux.TabIndex = 64;
            this.cbGeraProdAux.Text = "Gera Prod. Aux.";
            this.cbGeraProdAux.UseVisualStyleBackColor = true;
            this.cbGeraProdAux.Click += new System.EventHandler(this.cb_Click);
            // 
            // txtCFOP
            // 
            this.txtCFOP.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 1);
            this.txtCFOP.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCFOP.AutoFormat = false;
            this.txtCFOP.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Int16;
            this.txtCFOP.CharacterCasing = CharacterCasing.Upper;
            this.txtCFOP.DestacaValorNegativo = false;
            this.txtCFOP.Enabled = false;
            this.txtCFOP.Location = new Point(698, 459);
            this.txtCFOP.MaxLength = 5;
            this.txtCFOP.Name = "txtCFOP";
            this.txtCFOP.SelectedColor = SystemColors.Info;
            this.txtCFOP.Size = new System.Drawing.Size(46, 20);
            this.txtCFOP.TabIndex = 90;
            this.txtCFOP.TextAlign = HorizontalAlignment.Right;
            this.txtCFOP.UnSelectedColor = SystemColors.Window;
            // 
            // cbCFOP
            // 
            this.cbCFOP.AutoSize = true;
            this.cbCFOP.Location = new Point(581, 461);
            this.cbCFOP.Name = "cbCFOP";
            this.cbCFOP.Size = new System.Drawing.Size(86, 17);
            this.cbCFOP.TabIndex = 89;
            this.cbCFOP.Text = "CFOP Saída";
            this.cbCFOP.UseVisualStyleBackColor = true;
            this.cbCFOP.CheckedChanged += new System.EventHandler(this.cbCFOP_CheckedChanged);
            this.cbCFOP.KeyDown += new KeyEventHandler(this.cbCFOP_KeyDown);
            // 
            // txtCorredor
            // 
            this.txtCorredor.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 8);
            this.txtCorredor.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCorredor.CharacterCasing = CharacterCasing.Upper;
            this.txtCorredor.DestacaValorNegativo = false;
            this.txtCorredor.Enabled = false;
            this.txtCorredor.Location = new Point(499, 459);
            this.txtCorredor.MaxLength = 5;
            this.txtCorredor.Name = "txtCorredor";
            this.txtCorredor.SelectedColor = SystemColors.Info;
            this.txtCorredor.Size = new System.Drawing.Size(46, 20);
            this.txtCorredor.TabIndex = 78;
            this.txtCorredor.UnSelectedColor = SystemColors.Window;
            // 
            // cbCorredor
            // 
            this.cbCorredor.AutoSize = true;
            this.cbCorredor.Location = new Point(382, 461);
            this.cbCorredor.Name = "cbCorredor";
            this.cbCorredor.Size = new System.Drawing.Size(66, 17);
            this.cbCorredor.TabIndex = 77;
            this.cbCorredor.Text = "Corredor";
            this.cbCorredor.UseVisualStyleBackColor = true;
            this.cbCorredor.CheckedChanged += new System.EventHandler(this.cbCorredor_CheckedChanged);
            this.cbCorredor.KeyDown += new KeyEventHandler(this.cbCorredor_KeyDown);
            // 
            // txtMargemParam
            // 
            this.txtMargemParam.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 24);
            this.txtMargemParam.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtMargemParam.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Quantidade;
            this.txtMargemParam.DestacaValorNegativo = false;
            this.txtMargemParam.Enabled = false;
            this.txtMargemParam.ForeColor = Color.Black;
            this.txtMargemParam.Location = new Point(499, 505);
            this.txtMargemParam.Name = "txtMargemParam";
            this.txtMargemParam.SelectedColor = SystemColors.Info;
            this.txtMargemParam.Size = new System.Drawing.Size(46, 20);
            this.txtMargemParam.TabIndex = 82;
            this.txtMargemParam.Text = "0,00";
            this.txtMargemParam.TextAlign = HorizontalAlignment.Right;
            this.txtMargemParam.UnSelectedColor = SystemColors.Window;
            // 
            // cbMargemParam
            // 
            this.cbMargemParam.AutoSize = true;
            this.cbMargemParam.Location = new Point(382, 507);
            this.cbMargemParam.Name = "cbMargemParam";
            this.cbMargemParam.Size = new System.Drawing.Size(99, 17);
            this.cbMargemParam.TabIndex = 81;
            this.cbMargemParam.Text = "Margem param.";
            this.cbMargemParam.UseVisualStyleBackColor = true;
            this.cbMargemParam.CheckedChanged += new System.EventHandler(this.cbMargemParam_CheckedChanged);
            this.cbMargemParam.KeyDown += new KeyEventHandler(this.cbMargemParam_KeyDown);
            // 
            // gbWeb
            // 
            this.gbWeb.Controls.Add(this.cbVitrine);
            this.gbWeb.Controls.Add(this.cbPublicaWeb);
            this.gbWeb.Location = new Point(3, 570);
            this.gbWeb.Name = "gbWeb";
            this.gbWeb.Size = new System.Drawing.Size(221, 38);
            this.gbWeb.TabIndex = 72;
            this.gbWeb.TabStop = false;
            this.gbWeb.Text = "Web";
            // 
            // cbVitrine
            // 
            this.cbVitrine.AutoCheck = false;
            this.cbVitrine.AutoSize = true;
            this.cbVitrine.Checked = true;
            this.cbVitrine.CheckState = CheckState.Indeterminate;
            this.cbVitrine.Location = new Point(119, 15);
            this.cbVitrine.Name = "cbVitrine";
            this.cbVitrine.Size = new System.Drawing.Size(55, 17);
            this.cbVitrine.TabIndex = 1;
            this.cbVitrine.Text = "Vitrine";
            this.cbVitrine.UseVisualStyleBackColor = true;
            this.cbVitrine.Click += new System.EventHandler(this.cb_Click);
            this.cbVitrine.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // cbPublicaWeb
            // 
            this.cbPublicaWeb.AutoCheck = false;
            this.cbPublicaWeb.AutoSize = true;
            this.cbPublicaWeb.Checked = true;
            this.cbPublicaWeb.CheckState = CheckState.Indeterminate;
            this.cbPublicaWeb.Location = new Point(6, 15);
            this.cbPublicaWeb.Name = "cbPublicaWeb";
            this.cbPublicaWeb.Size = new System.Drawing.Size(64, 17);
            this.cbPublicaWeb.TabIndex = 0;
            this.cbPublicaWeb.Text = "Publicar";
            this.cbPublicaWeb.UseVisualStyleBackColor = true;
            this.cbPublicaWeb.Click += new System.EventHandler(this.cb_Click);
            this.cbPublicaWeb.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // cbUtilizaPDA
            // 
            this.cbUtilizaPDA.AutoCheck = false;
            this.cbUtilizaPDA.AutoSize = true;
            this.cbUtilizaPDA.Checked = true;
            this.cbUtilizaPDA.CheckState = CheckState.Indeterminate;
            this.cbUtilizaPDA.Location = new Point(123, 482);
            this.cbUtilizaPDA.Name = "cbUtilizaPDA";
            this.cbUtilizaPDA.Size = new System.Drawing.Size(94, 17);
            this.cbUtilizaPDA.TabIndex = 65;
            this.cbUtilizaPDA.Text = "Utiliza no PDA";
            this.cbUtilizaPDA.UseVisualStyleBackColor = true;
            this.cbUtilizaPDA.Click += new System.EventHandler(this.cb_Click);
            this.cbUtilizaPDA.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // cbProdAux
            // 
            this.cbProdAux.AutoCheck = false;
            this.cbProdAux.AutoSize = true;
            this.cbProdAux.Checked = true;
            this.cbProdAux.CheckState = CheckState.Indeterminate;
            this.cbProdAux.Location = new Point(3, 528);
            this.cbProdAux.Name = "cbProdAux";
            this.cbProdAux.Size = new System.Drawing.Size(75, 17);
            this.cbProdAux.TabIndex = 63;
            this.cbProdAux.Text = "Prod. Aux.";
            this.cbProdAux.UseVisualStyleBackColor = true;
            this.cbProdAux.Click += new System.EventHandler(this.cb_Click);
            this.cbProdAux.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // cbInativo
            // 
            this.cbInativo.AutoCheck = false;
            this.cbInativo.AutoSize = true;
            this.cbInativo.Checked = true;
            this.cbInativo.CheckState = CheckState.Indeterminate;
            this.cbInativo.Location = new Point(261, 586);
            this.cbInativo.Name = "cbInativo";
            this.cbInativo.Size = new System.Drawing.Size(58, 17);
            this.cbInativo.TabIndex = 73;
            this.cbInativo.Text = "Inativo";
            this.cbInativo.UseVisualStyleBackColor = true;
            this.cbInativo.Click += new System.EventHandler(this.cb_Click);
            this.cbInativo.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // cbCelular
            // 
            this.cbCelular.AutoCheck = false;
            this.cbCelular.AutoSize = true;
            this.cbCelular.Checked = true;
            this.cbCelular.CheckState = CheckState.Indeterminate;
            this.cbCelular.Location = new Point(261, 505);
            this.cbCelular.Name = "cbCelular";
            this.cbCelular.Size = new System.Drawing.Size(58, 17);
            this.cbCelular.TabIndex = 70;
            this.cbCelular.Text = "Celular";
            this.cbCelular.UseVisualStyleBackColor = true;
            this.cbCelular.Click += new System.EventHandler(this.cb_Click);
            this.cbCelular.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // cbPegarPeso
            // 
            this.cbPegarPeso.AutoCheck = false;
            this.cbPegarPeso.AutoSize = true;
            this.cbPegarPeso.Checked = true;
            this.cbPegarPeso.CheckState = CheckState.Indeterminate;
            this.cbPegarPeso.Location = new Point(261, 459);
            this.cbPegarPeso.Name = "cbPegarPeso";
            this.cbPegarPeso.Size = new System.Drawing.Size(81, 17);
            this.cbPegarPeso.TabIndex = 68;
            this.cbPegarPeso.Text = "Pegar Peso";
            this.cbPegarPeso.UseVisualStyleBackColor = true;
            this.cbPegarPeso.Click += new System.EventHandler(this.cb_Click);
            this.cbPegarPeso.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // cbCombustivel
            // 
            this.cbCombustivel.AutoCheck = false;
            this.cbCombustivel.AutoSize = true;
            this.cbCombustivel.Checked = true;
            this.cbCombustivel.CheckState = CheckState.Indeterminate;
            this.cbCombustivel.Location = new Point(3, 505);
            this.cbCombustivel.Name = "cbCombustivel";
            this.cbCombustivel.Size = new System.Drawing.Size(85, 17);
            this.cbCombustivel.TabIndex = 62;
            this.cbCombustivel.Text = "Combustível";
            this.cbCombustivel.UseVisualStyleBackColor = true;
            this.cbCombustivel.Click += new System.EventHandler(this.cb_Click);
            this.cbCombustivel.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // cbImprimirEtiq
            // 
            this.cbImprimirEtiq.AutoCheck = false;
            this.cbImprimirEtiq.AutoSize = true;
            this.cbImprimirEtiq.Checked = true;
            this.cbImprimirEtiq.CheckState = CheckState.Indeterminate;
            this.cbImprimirEtiq.Location = new Point(3, 482);
            this.cbImprimirEtiq.Name = "cbImprimirEtiq";
            this.cbImprimirEtiq.Size = new System.Drawing.Size(85, 17);
            this.cbImprimirEtiq.TabIndex = 61;
            this.cbImprimirEtiq.Text = "Imprimir Etiq.";
            this.cbImprimirEtiq.UseVisualStyleBackColor = true;
            this.cbImprimirEtiq.Click += new System.EventHandler(this.cb_Click);
            this.cbImprimirEtiq.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // cbServico
            // 
            this.cbServico.AutoCheck = false;
            this.cbServico.AutoSize = true;
            this.cbServico.Checked = true;
            this.cbServico.CheckState = CheckState.Indeterminate;
            this.cbServico.Location = new Point(3, 459);
            this.cbServico.Name = "cbServico";
            this.cbServico.Size = new System.Drawing.Size(62, 17);
            this.cbServico.TabIndex = 60;
            this.cbServico.Text = "Serviço";
            this.cbServico.UseVisualStyleBackColor = true;
            this.cbServico.Click += new System.EventHandler(this.cb_Click);
            this.cbServico.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // cbPesavel
            // 
            this.cbPesavel.AutoCheck = false;
            this.cbPesavel.AutoSize = true;
            this.cbPesavel.Checked = true;
            this.cbPesavel.CheckState = CheckState.Indeterminate;
            this.cbPesavel.Location = new Point(261, 482);
            this.cbPesavel.Name = "cbPesavel";
            this.cbPesavel.Size = new System.Drawing.Size(64, 17);
            this.cbPesavel.TabIndex = 69;
            this.cbPesavel.Text = "Pesável";
            this.cbPesavel.UseVisualStyleBackColor = true;
            this.cbPesavel.Click += new System.EventHandler(this.cb_Click);
            this.cbPesavel.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescTributacao
            // 
            this.lblDescTributacao.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescTributacao.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescTributacao.Location = new Point(198, 225);
            this.lblDescTributacao.Name = "lblDescTributacao";
            this.lblDescTributacao.Size = new System.Drawing.Size(155, 14);
            this.lblDescTributacao.TabIndex = 35;
            // 
            // btnPesqTributacao
            // 
            this.btnPesqTributacao.Enabled = false;
            this.btnPesqTributacao.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqTributacao.Image = ((Image)(resources.GetObject("btnPesqTributacao.Image")));
            this.btnPesqTributacao.Location = new Point(160, 222);
            this.btnPesqTributacao.Name = "btnPesqTributacao";
            this.btnPesqTributacao.Size = new System.Drawing.Size(32, 20);
            this.btnPesqTributacao.TabIndex = 34;
            this.btnPesqTributacao.Click += new System.EventHandler(this.btnPesqTributacao_Click);
            // 
            // txtCodTributacao
            // 
            this.txtCodTributacao.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 141);
            this.txtCodTributacao.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodTributacao.AutoFormat = false;
            this.txtCodTributacao.AutoSelectNextControl = false;
            this.txtCodTributacao.DestacaValorNegativo = false;
            this.txtCodTributacao.Enabled = false;
            this.txtCodTributacao.Location = new Point(122, 222);
            this.txtCodTributacao.MaxLength = 3;
            this.txtCodTributacao.Name = "txtCodTributacao";
            this.txtCodTributacao.SelectedColor = SystemColors.Info;
            this.txtCodTributacao.Size = new System.Drawing.Size(32, 20);
            this.txtCodTributacao.TabIndex = 33;
            this.txtCodTributacao.TextAlign = HorizontalAlignment.Right;
            this.txtCodTributacao.UnSelectedColor = SystemColors.Window;
            this.txtCodTributacao.TextChanged += new System.EventHandler(this.txtCodTributacao_TextChanged);
            this.txtCodTributacao.KeyDown += new KeyEventHandler(this.txtCodTributacao_KeyDown);
            this.txtCodTributacao.Leave += new System.EventHandler(this.txtCodTributacao_Leave);
            // 
            // cbTributacao
            // 
            this.cbTributacao.AutoSize = true;
            this.cbTributacao.Location = new Point(3, 224);
            this.cbTributacao.Name = "cbTributacao";
            this.cbTributacao.Size = new System.Drawing.Size(77, 17);
            this.cbTributacao.TabIndex = 32;
            this.cbTributacao.Text = "Tributação";
            this.cbTributacao.UseVisualStyleBackColor = true;
            this.cbTributacao.CheckedChanged += new System.EventHandler(this.cbTributacao_CheckedChanged);
            this.cbTributacao.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescIPI
            // 
            this.lblDescIPI.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescIPI.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescIPI.Location = new Point(198, 356);
            this.lblDescIPI.Name = "lblDescIPI";
            this.lblDescIPI.Size = new System.Drawing.Size(155, 14);
            this.lblDescIPI.TabIndex = 55;
            // 
            // btnPesqIPI
            // 
            this.btnPesqIPI.Enabled = false;
            this.btnPesqIPI.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqIPI.Image = ((Image)(resources.GetObject("btnPesqIPI.Image")));
            this.btnPesqIPI.Location = new Point(160, 353);
            this.btnPesqIPI.Name = "btnPesqIPI";
            this.btnPesqIPI.Size = new System.Drawing.Size(32, 20);
            this.btnPesqIPI.TabIndex = 54;
            this.btnPesqIPI.Click += new System.EventHandler(this.btnPesqIPI_Click);
            // 
            // txtIPI
            // 
            this.txtIPI.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 157);
            this.txtIPI.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtIPI.AutoFormat = false;
            this.txtIPI.AutoSelectNextControl = false;
            this.txtIPI.DestacaValorNegativo = false;
            this.txtIPI.Enabled = false;
            this.txtIPI.Location = new Point(122, 352);
            this.txtIPI.MaxLength = 3;
            this.txtIPI.Name = "txtIPI";
            this.txtIPI.SelectedColor = SystemColors.Info;
            this.txtIPI.Size = new System.Drawing.Size(32, 20);
            this.txtIPI.TabIndex = 53;
            this.txtIPI.TextAlign = HorizontalAlignment.Right;
            this.txtIPI.UnSelectedColor = SystemColors.Window;
            this.txtIPI.TextChanged += new System.EventHandler(this.txtIPI_TextChanged);
            this.txtIPI.KeyDown += new KeyEventHandler(this.txtIPI_KeyDown);
            this.txtIPI.Leave += new System.EventHandler(this.txtIPI_Leave);
            // 
            // cbIPI
            // 
            this.cbIPI.AutoSize = true;
            this.cbIPI.Location = new Point(3, 354);
            this.cbIPI.Name = "cbIPI";
            this.cbIPI.Size = new System.Drawing.Size(39, 17);
            this.cbIPI.TabIndex = 52;
            this.cbIPI.Text = "IPI";
            this.cbIPI.UseVisualStyleBackColor = true;
            this.cbIPI.CheckedChanged += new System.EventHandler(this.cbIPI_CheckedChanged);
            this.cbIPI.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescAliq
            // 
            this.lblDescAliq.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescAliq.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescAliq.Location = new Point(198, 277);
            this.lblDescAliq.Name = "lblDescAliq";
            this.lblDescAliq.Size = new System.Drawing.Size(155, 14);
            this.lblDescAliq.TabIndex = 43;
            // 
            // btnPesqAliq
            // 
            this.btnPesqAliq.Enabled = false;
            this.btnPesqAliq.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqAliq.Image = ((Image)(resources.GetObject("btnPesqAliq.Image")));
            this.btnPesqAliq.Location = new Point(160, 274);
            this.btnPesqAliq.Name = "btnPesqAliq";
            this.btnPesqAliq.Size = new System.Drawing.Size(32, 20);
            this.btnPesqAliq.TabIndex = 42;
            this.btnPesqAliq.Click += new System.EventHandler(this.btnPesqAliq_Click);
            // 
            // txtCodAliq
            // 
            this.txtCodAliq.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 180);
            this.txtCodAliq.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodAliq.AutoFormat = false;
            this.txtCodAliq.AutoSelectNextControl = false;
            this.txtCodAliq.DestacaValorNegativo = false;
            this.txtCodAliq.Enabled = false;
            this.txtCodAliq.Location = new Point(122, 274);
            this.txtCodAliq.MaxLength = 3;
            this.txtCodAliq.Name = "txtCodAliq";
            this.txtCodAliq.SelectedColor = SystemColors.Info;
            this.txtCodAliq.Size = new System.Drawing.Size(32, 20);
            this.txtCodAliq.TabIndex = 41;
            this.txtCodAliq.TextAlign = HorizontalAlignment.Right;
            this.txtCodAliq.UnSelectedColor = SystemColors.Window;
            this.txtCodAliq.TextChanged += new System.EventHandler(this.txtCodAliqEcf_TextChanged);
            this.txtCodAliq.KeyDown += new KeyEventHandler(this.txtCodAliqEcf_KeyDown);
            this.txtCodAliq.Leave += new System.EventHandler(this.txtCodAliqEcf_Leave);
            // 
            // cbAliq
            // 
            this.cbAliq.AutoSize = true;
            this.cbAliq.Location = new Point(3, 276);
            this.cbAliq.Name = "cbAliq";
            this.cbAliq.Size = new System.Drawing.Size(106, 17);
            this.cbAliq.TabIndex = 40;
            this.cbAliq.Text = "Alíquota Produto";
            this.cbAliq.UseVisualStyleBackColor = true;
            this.cbAliq.CheckedChanged += new System.EventHandler(this.cbAliq_CheckedChanged);
            this.cbAliq.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescAliqNF
            // 
            this.lblDescAliqNF.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescAliqNF.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescAliqNF.Location = new Point(198, 303);
            this.lblDescAliqNF.Name = "lblDescAliqNF";
            this.lblDescAliqNF.Size = new System.Drawing.Size(155, 14);
            this.lblDescAliqNF.TabIndex = 47;
            // 
            // btnPesqAliqNF
            // 
            this.btnPesqAliqNF.Enabled = false;
            this.btnPesqAliqNF.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqAliqNF.Image = ((Image)(resources.GetObject("btnPesqAliqNF.Image")));
            this.btnPesqAliqNF.Location = new Point(160, 301);
            this.btnPesqAliqNF.Name = "btnPesqAliqNF";
            this.btnPesqAliqNF.Size = new System.Drawing.Size(32, 20);
            this.btnPesqAliqNF.TabIndex = 46;
            this.btnPesqAliqNF.Click += new System.EventHandler(this.btnPesqAliqNF_Click);
            // 
            // txtCodAliqNF
            // 
            this.txtCodAliqNF.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 195);
            this.txtCodAliqNF.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodAliqNF.AutoFormat = false;
            this.txtCodAliqNF.AutoSelectNextControl = false;
            this.txtCodAliqNF.DestacaValorNegativo = false;
            this.txtCodAliqNF.Enabled = false;
            this.txtCodAliqNF.Location = new Point(122, 300);
            this.txtCodAliqNF.MaxLength = 3;
            this.txtCodAliqNF.Name = "txtCodAliqNF";
            this.txtCodAliqNF.SelectedColor = SystemColors.Info;
            this.txtCodAliqNF.Size = new System.Drawing.Size(32, 20);
            this.txtCodAliqNF.TabIndex = 45;
            this.txtCodAliqNF.TextAlign = HorizontalAlignment.Right;
            this.txtCodAliqNF.UnSelectedColor = SystemColors.Window;
            this.txtCodAliqNF.TextChanged += new System.EventHandler(this.txtCodAliqNF_TextChanged);
            this.txtCodAliqNF.KeyDown += new KeyEventHandler(this.txtCodAliqNF_KeyDown);
            this.txtCodAliqNF.Leave += new System.EventHandler(this.txtCodAliqNF_Leave);
            // 
            // cbAliqNf
            // 
            this.cbAliqNf.AutoSize = true;
            this.cbAliqNf.Location = new Point(3, 302);
            this.cbAliqNf.Name = "cbAliqNf";
            this.cbAliqNf.Size = new System.Drawing.Size(83, 17);
            this.cbAliqNf.TabIndex = 44;
            this.cbAliqNf.Text = "Alíquota NF";
            this.cbAliqNf.UseVisualStyleBackColor = true;
            this.cbAliqNf.CheckedChanged += new System.EventHandler(this.cbAliqNf_CheckedChanged);
            this.cbAliqNf.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescFamilia
            // 
            this.lblDescFamilia.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescFamilia.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescFamilia.Location = new Point(198, 199);
            this.lblDescFamilia.Name = "lblDescFamilia";
            this.lblDescFamilia.Size = new System.Drawing.Size(155, 14);
            this.lblDescFamilia.TabIndex = 31;
            // 
            // btnPesqFamilia
            // 
            this.btnPesqFamilia.Enabled = false;
            this.btnPesqFamilia.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqFamilia.Image = ((Image)(resources.GetObject("btnPesqFamilia.Image")));
            this.btnPesqFamilia.Location = new Point(160, 196);
            this.btnPesqFamilia.Name = "btnPesqFamilia";
            this.btnPesqFamilia.Size = new System.Drawing.Size(32, 20);
            this.btnPesqFamilia.TabIndex = 30;
            this.btnPesqFamilia.Click += new System.EventHandler(this.btnPesqFamilia_Click);
            // 
            // txtCodFamilia
            // 
            this.txtCodFamilia.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 226);
            this.txtCodFamilia.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodFamilia.AutoFormat = false;
            this.txtCodFamilia.AutoSelectNextControl = false;
            this.txtCodFamilia.DestacaValorNegativo = false;
            this.txtCodFamilia.Enabled = false;
            this.txtCodFamilia.Location = new Point(122, 196);
            this.txtCodFamilia.MaxLength = 3;
            this.txtCodFamilia.Name = "txtCodFamilia";
            this.txtCodFamilia.SelectedColor = SystemColors.Info;
            this.txtCodFamilia.Size = new System.Drawing.Size(32, 20);
            this.txtCodFamilia.TabIndex = 29;
            this.txtCodFamilia.TextAlign = HorizontalAlignment.Right;
            this.txtCodFamilia.UnSelectedColor = SystemColors.Window;
            this.txtCodFamilia.TextChanged += new System.EventHandler(this.txtCodFamilia_TextChanged);
            this.txtCodFamilia.KeyDown += new KeyEventHandler(this.txtCodFamilia_KeyDown);
            this.txtCodFamilia.Leave += new System.EventHandler(this.txtCodFamilia_Leave);
            // 
            // cbFamilia
            // 
            this.cbFamilia.AutoSize = true;
            this.cbFamilia.Location = new Point(3, 198);
            this.cbFamilia.Name = "cbFamilia";
            this.cbFamilia.Size = new System.Drawing.Size(60, 17);
            this.cbFamilia.TabIndex = 28;
            this.cbFamilia.Text = "Família";
            this.cbFamilia.UseVisualStyleBackColor = true;
            this.cbFamilia.CheckedChanged += new System.EventHandler(this.cbFamilia_CheckedChanged);
            this.cbFamilia.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescSetorBalanca
            // 
            this.lblDescSetorBalanca.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescSetorBalanca.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescSetorBalanca.Location = new Point(198, 173);
            this.lblDescSetorBalanca.Name = "lblDescSetorBalanca";
            this.lblDescSetorBalanca.Size = new System.Drawing.Size(155, 14);
            this.lblDescSetorBalanca.TabIndex = 27;
            // 
            // btnPesqSetorBalanca
            // 
            this.btnPesqSetorBalanca.Enabled = false;
            this.btnPesqSetorBalanca.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqSetorBalanca.Image = ((Image)(resources.GetObject("btnPesqSetorBalanca.Image")));
            this.btnPesqSetorBalanca.Location = new Point(160, 170);
            this.btnPesqSetorBalanca.Name = "btnPesqSetorBalanca";
            this.btnPesqSetorBalanca.Size = new System.Drawing.Size(32, 20);
            this.btnPesqSetorBalanca.TabIndex = 26;
            this.btnPesqSetorBalanca.Click += new System.EventHandler(this.btnPesqSetorBalanca_Click);
            // 
            // txtCodSetorBalanca
            // 
            this.txtCodSetorBalanca.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 240);
            this.txtCodSetorBalanca.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodSetorBalanca.AutoFormat = false;
            this.txtCodSetorBalanca.AutoSelectNextControl = false;
            this.txtCodSetorBalanca.DestacaValorNegativo = false;
            this.txtCodSetorBalanca.Enabled = false;
            this.txtCodSetorBalanca.Location = new Point(122, 170);
            this.txtCodSetorBalanca.MaxLength = 3;
            this.txtCodSetorBalanca.Name = "txtCodSetorBalanca";
            this.txtCodSetorBalanca.SelectedColor = SystemColors.Info;
            this.txtCodSetorBalanca.Size = new System.Drawing.Size(32, 20);
            this.txtCodSetorBalanca.TabIndex = 25;
            this.txtCodSetorBalanca.TextAlign = HorizontalAlignment.Right;
            this.txtCodSetorBalanca.UnSelectedColor = SystemColors.Window;
            this.txtCodSetorBalanca.TextChanged += new System.EventHandler(this.txtCodSetorBalanca_TextChanged);
            this.txtCodSetorBalanca.KeyDown += new KeyEventHandler(this.txtCodSetorBalanca_KeyDown);
            this.txtCodSetorBalanca.Leave += new System.EventHandler(this.txtCodSetorBalanca_Leave);
            // 
            // cbBalancaSetor
            // 
            this.cbBalancaSetor.AutoSize = true;
            this.cbBalancaSetor.Location = new Point(3, 172);
            this.cbBalancaSetor.Name = "cbBalancaSetor";
            this.cbBalancaSetor.Size = new System.Drawing.Size(93, 17);
            this.cbBalancaSetor.TabIndex = 24;
            this.cbBalancaSetor.Text = "Setor Balança";
            this.cbBalancaSetor.UseVisualStyleBackColor = true;
            this.cbBalancaSetor.CheckedChanged += new System.EventHandler(this.cbBalancaSetor_CheckedChanged);
            this.cbBalancaSetor.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescTipoProduto
            // 
            this.lblDescTipoProduto.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescTipoProduto.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescTipoProduto.Location = new Point(198, 147);
            this.lblDescTipoProduto.Name = "lblDescTipoProduto";
            this.lblDescTipoProduto.Size = new System.Drawing.Size(155, 14);
            this.lblDescTipoProduto.TabIndex = 23;
            // 
            // btnPesqTipoProduto
            // 
            this.btnPesqTipoProduto.Enabled = false;
            this.btnPesqTipoProduto.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqTipoProduto.Image = ((Image)(resources.GetObject("btnPesqTipoProduto.Image")));
            this.btnPesqTipoProduto.Location = new Point(160, 144);
            this.btnPesqTipoProduto.Name = "btnPesqTipoProduto";
            this.btnPesqTipoProduto.Size = new System.Drawing.Size(32, 20);
            this.btnPesqTipoProduto.TabIndex = 22;
            this.btnPesqTipoProduto.Click += new System.EventHandler(this.btnPesqTipoProduto_Click);
            // 
            // txtCodTipoProduto
            // 
            this.txtCodTipoProduto.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 254);
            this.txtCodTipoProduto.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodTipoProduto.AutoFormat = false;
            this.txtCodTipoProduto.AutoSelectNextControl = false;
            this.txtCodTipoProduto.DestacaValorNegativo = false;
            this.txtCodTipoProduto.Enabled = false;
            this.txtCodTipoProduto.Location = new Point(122, 144);
            this.txtCodTipoProduto.MaxLength = 3;
            this.txtCodTipoProduto.Name = "txtCodTipoProduto";
            this.txtCodTipoProduto.SelectedColor = SystemColors.Info;
            this.txtCodTipoProduto.Size = new System.Drawing.Size(32, 20);
            this.txtCodTipoProduto.TabIndex = 21;
            this.txtCodTipoProduto.TextAlign = HorizontalAlignment.Right;
            this.txtCodTipoProduto.UnSelectedColor = SystemColors.Window;
            this.txtCodTipoProduto.TextChanged += new System.EventHandler(this.txtCodTipoProduto_TextChanged);
            this.txtCodTipoProduto.KeyDown += new KeyEventHandler(this.txtCodTipoProduto_KeyDown);
            this.txtCodTipoProduto.Leave += new System.EventHandler(this.txtCodTipoProduto_Leave);
            // 
            // cbTipoProduto
            // 
            this.cbTipoProduto.AutoSize = true;
            this.cbTipoProduto.Location = new Point(3, 146);
            this.cbTipoProduto.Name = "cbTipoProduto";
            this.cbTipoProduto.Size = new System.Drawing.Size(87, 17);
            this.cbTipoProduto.TabIndex = 20;
            this.cbTipoProduto.Text = "Tipo Produto";
            this.cbTipoProduto.UseVisualStyleBackColor = true;
            this.cbTipoProduto.CheckedChanged += new System.EventHandler(this.cbTipoProduto_CheckedChanged);
            this.cbTipoProduto.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescUndCompra
            // 
            this.lblDescUndCompra.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescUndCompra.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescUndCompra.Location = new Point(198, 121);
            this.lblDescUndCompra.Name = "lblDescUndCompra";
            this.lblDescUndCompra.Size = new System.Drawing.Size(155, 14);
            this.lblDescUndCompra.TabIndex = 19;
            // 
            // btnPesqUndCompra
            // 
            this.btnPesqUndCompra.Enabled = false;
            this.btnPesqUndCompra.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqUndCompra.Image = ((Image)(resources.GetObject("btnPesqUndCompra.Image")));
            this.btnPesqUndCompra.Location = new Point(160, 118);
            this.btnPesqUndCompra.Name = "btnPesqUndCompra";
            this.btnPesqUndCompra.Size = new System.Drawing.Size(32, 20);
            this.btnPesqUndCompra.TabIndex = 18;
            this.btnPesqUndCompra.Click += new System.EventHandler(this.btnPesqUndCompra_Click);
            // 
            // txtCodUndCompra
            // 
            this.txtCodUndCompra.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 322);
            this.txtCodUndCompra.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodUndCompra.AutoFormat = false;
            this.txtCodUndCompra.AutoSelectNextControl = false;
            this.txtCodUndCompra.CharacterCasing = CharacterCasing.Upper;
            this.txtCodUndCompra.DestacaValorNegativo = false;
            this.txtCodUndCompra.Enabled = false;
            this.txtCodUndCompra.Location = new Point(122, 118);
            this.txtCodUndCompra.MaxLength = 3;
            this.txtCodUndCompra.Name = "txtCodUndCompra";
            this.txtCodUndCompra.SelectedColor = SystemColors.Info;
            this.txtCodUndCompra.Size = new System.Drawing.Size(32, 20);
            this.txtCodUndCompra.TabIndex = 17;
            this.txtCodUndCompra.TextAlign = HorizontalAlignment.Right;
            this.txtCodUndCompra.UnSelectedColor = SystemColors.Window;
            this.txtCodUndCompra.TextChanged += new System.EventHandler(this.txtCodUndCompra_TextChanged);
            this.txtCodUndCompra.KeyDown += new KeyEventHandler(this.txtCodUndCompra_KeyDown);
            this.txtCodUndCompra.Leave += new System.EventHandler(this.txtCodUndCompra_Leave);
            // 
            // cbUndCompra
            // 
            this.cbUndCompra.AutoSize = true;
            this.cbUndCompra.Location = new Point(3, 120);
            this.cbUndCompra.Name = "cbUndCompra";
            this.cbUndCompra.Size = new System.Drawing.Size(88, 17);
            this.cbUndCompra.TabIndex = 16;
            this.cbUndCompra.Text = "Und. Compra";
            this.cbUndCompra.UseVisualStyleBackColor = true;
            this.cbUndCompra.CheckedChanged += new System.EventHandler(this.cbUndCompra_CheckedChanged);
            this.cbUndCompra.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescUnidade
            // 
            this.lblDescUnidade.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescUnidade.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescUnidade.Location = new Point(198, 95);
            this.lblDescUnidade.Name = "lblDescUnidade";
            this.lblDescUnidade.Size = new System.Drawing.Size(155, 14);
            this.lblDescUnidade.TabIndex = 15;
            // 
            // btnPesqUnidade
            // 
            this.btnPesqUnidade.Enabled = false;
            this.btnPesqUnidade.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqUnidade.Image = ((Image)(resources.GetObject("btnPesqUnidade.Image")));
            this.btnPesqUnidade.Location = new Point(160, 92);
            this.btnPesqUnidade.Name = "btnPesqUnidade";
            this.btnPesqUnidade.Size = new System.Drawing.Size(32, 20);
            this.btnPesqUnidade.TabIndex = 14;
            this.btnPesqUnidade.Click += new System.EventHandler(this.btnPesqUnidade_Click);
            // 
            // txtCodUnidade
            // 
            this.txtCodUnidade.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 455);
            this.txtCodUnidade.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodUnidade.AutoFormat = false;
            this.txtCodUnidade.AutoSelectNextControl = false;
            this.txtCodUnidade.CharacterCasing = CharacterCasing.Upper;
            this.txtCodUnidade.DestacaValorNegativo = false;
            this.txtCodUnidade.Enabled = false;
            this.txtCodUnidade.Location = new Point(122, 92);
            this.txtCodUnidade.MaxLength = 3;
            this.txtCodUnidade.Name = "txtCodUnidade";
            this.txtCodUnidade.SelectedColor = SystemColors.Info;
            this.txtCodUnidade.Size = new System.Drawing.Size(32, 20);
            this.txtCodUnidade.TabIndex = 13;
            this.txtCodUnidade.TextAlign = HorizontalAlignment.Right;
            this.txtCodUnidade.UnSelectedColor = SystemColors.Window;
            this.txtCodUnidade.TextChanged += new System.EventHandler(this.txtCodUnidade_TextChanged);
            this.txtCodUnidade.KeyDown += new KeyEventHandler(this.txtCodUnidade_KeyDown);
            this.txtCodUnidade.Leave += new System.EventHandler(this.txtCodUnidade_Leave);
            // 
            // cbUnidade
            // 
            this.cbUnidade.AutoSize = true;
            this.cbUnidade.Location = new Point(3, 94);
            this.cbUnidade.Name = "cbUnidade";
            this.cbUnidade.Size = new System.Drawing.Size(66, 17);
            this.cbUnidade.TabIndex = 12;
            this.cbUnidade.Text = "Unidade";
            this.cbUnidade.UseVisualStyleBackColor = true;
            this.cbUnidade.CheckedChanged += new System.EventHandler(this.cbUnidade_CheckedChanged);
            this.cbUnidade.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescSubGrupo
            // 
            this.lblDescSubGrupo.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescSubGrupo.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescSubGrupo.Location = new Point(198, 69);
            this.lblDescSubGrupo.Name = "lblDescSubGrupo";
            this.lblDescSubGrupo.Size = new System.Drawing.Size(155, 14);
            this.lblDescSubGrupo.TabIndex = 11;
            // 
            // btnPesqSubGrupo
            // 
            this.btnPesqSubGrupo.Enabled = false;
            this.btnPesqSubGrupo.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqSubGrupo.Image = ((Image)(resources.GetObject("btnPesqSubGrupo.Image")));
            this.btnPesqSubGrupo.Location = new Point(160, 66);
            this.btnPesqSubGrupo.Name = "btnPesqSubGrupo";
            this.btnPesqSubGrupo.Size = new System.Drawing.Size(32, 20);
            this.btnPesqSubGrupo.TabIndex = 10;
            this.btnPesqSubGrupo.Click += new System.EventHandler(this.btnPesqSubGrupo_Click);
            // 
            // txtCodSubGrupo
            // 
            this.txtCodSubGrupo.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 474);
            this.txtCodSubGrupo.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodSubGrupo.AutoFormat = false;
            this.txtCodSubGrupo.AutoSelectNextControl = false;
            this.txtCodSubGrupo.DestacaValorNegativo = false;
            this.txtCodSubGrupo.Enabled = false;
            this.txtCodSubGrupo.Location = new Point(122, 66);
            this.txtCodSubGrupo.MaxLength = 3;
            this.txtCodSubGrupo.Name = "txtCodSubGrupo";
            this.txtCodSubGrupo.SelectedColor = SystemColors.Info;
            this.txtCodSubGrupo.Size = new System.Drawing.Size(32, 20);
            this.txtCodSubGrupo.TabIndex = 9;
            this.txtCodSubGrupo.TextAlign = HorizontalAlignment.Right;
            this.txtCodSubGrupo.UnSelectedColor = SystemColors.Window;
            this.txtCodSubGrupo.TextChanged += new System.EventHandler(this.txtCodSubGrupo_TextChanged);
            this.txtCodSubGrupo.KeyDown += new KeyEventHandler(this.txtCodSubGrupo_KeyDown);
            this.txtCodSubGrupo.Leave += new System.EventHandler(this.txtCodSubGrupo_Leave);
            // 
            // cbSubGrupo
            // 
            this.cbSubGrupo.AutoSize = true;
            this.cbSubGrupo.Location = new Point(3, 68);
            this.cbSubGrupo.Name = "cbSubGrupo";
            this.cbSubGrupo.Size = new System.Drawing.Size(74, 17);
            this.cbSubGrupo.TabIndex = 8;
            this.cbSubGrupo.Text = "SubGrupo";
            this.cbSubGrupo.UseVisualStyleBackColor = true;
            this.cbSubGrupo.CheckedChanged += new System.EventHandler(this.cbSubGrupo_CheckedChanged);
            this.cbSubGrupo.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescGrupo
            // 
            this.lblDescGrupo.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescGrupo.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescGrupo.Location = new Point(198, 43);
            this.lblDescGrupo.Name = "lblDescGrupo";
            this.lblDescGrupo.Size = new System.Drawing.Size(155, 14);
            this.lblDescGrupo.TabIndex = 7;
            // 
            // btnPesqGrupo
            // 
            this.btnPesqGrupo.Enabled = false;
            this.btnPesqGrupo.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqGrupo.Image = ((Image)(resources.GetObject("btnPesqGrupo.Image")));
            this.btnPesqGrupo.Location = new Point(160, 39);
            this.btnPesqGrupo.Name = "btnPesqGrupo";
            this.btnPesqGrupo.Size = new System.Drawing.Size(32, 20);
            this.btnPesqGrupo.TabIndex = 6;
            this.btnPesqGrupo.Click += new System.EventHandler(this.btnPesqGrupo_Click);
            // 
            // txtCodGrupo
            // 
            this.txtCodGrupo.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 507);
            this.txtCodGrupo.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodGrupo.AutoFormat = false;
            this.txtCodGrupo.AutoSelectNextControl = false;
            this.txtCodGrupo.DestacaValorNegativo = false;
            this.txtCodGrupo.Enabled = false;
            this.txtCodGrupo.Location = new Point(122, 40);
            this.txtCodGrupo.MaxLength = 3;
            this.txtCodGrupo.Name = "txtCodGrupo";
            this.txtCodGrupo.SelectedColor = SystemColors.Info;
            this.txtCodGrupo.Size = new System.Drawing.Size(32, 20);
            this.txtCodGrupo.TabIndex = 5;
            this.txtCodGrupo.TextAlign = HorizontalAlignment.Right;
            this.txtCodGrupo.UnSelectedColor = SystemColors.Window;
            this.txtCodGrupo.TextChanged += new System.EventHandler(this.txtCodGrupo_TextChanged);
            this.txtCodGrupo.KeyDown += new KeyEventHandler(this.txtCodGrupo_KeyDown);
            this.txtCodGrupo.Leave += new System.EventHandler(this.txtCodGrupo_Leave);
            // 
            // cbGrupo
            // 
            this.cbGrupo.AutoSize = true;
            this.cbGrupo.Location = new Point(3, 42);
            this.cbGrupo.Name = "cbGrupo";
            this.cbGrupo.Size = new System.Drawing.Size(55, 17);
            this.cbGrupo.TabIndex = 4;
            this.cbGrupo.Text = "Grupo";
            this.cbGrupo.UseVisualStyleBackColor = true;
            this.cbGrupo.CheckedChanged += new System.EventHandler(this.cbGrupo_CheckedChanged);
            this.cbGrupo.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // lblDescrGenero
            // 
            this.lblDescrGenero.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescrGenero.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDescrGenero.Location = new Point(198, 17);
            this.lblDescrGenero.Name = "lblDescrGenero";
            this.lblDescrGenero.Size = new System.Drawing.Size(155, 14);
            this.lblDescrGenero.TabIndex = 3;
            // 
            // btnPesqGenero
            // 
            this.btnPesqGenero.Enabled = false;
            this.btnPesqGenero.ForeColor = System.Drawing.Color.Transparent;
            this.btnPesqGenero.Image = ((Image)(resources.GetObject("btnPesqGenero.Image")));
            this.btnPesqGenero.Location = new Point(160, 14);
            this.btnPesqGenero.Name = "btnPesqGenero";
            this.btnPesqGenero.Size = new System.Drawing.Size(32, 20);
            this.btnPesqGenero.TabIndex = 2;
            this.btnPesqGenero.Click += new System.EventHandler(this.btnPesqGenero_Click);
            // 
            // txtCodGenero
            // 
            this.txtCodGenero.AsDateTime = new System.DateTime(2021, 5, 12, 6, 8, 46, 523);
            this.txtCodGenero.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtCodGenero.AutoFormat = false;
            this.txtCodGenero.AutoSelectNextControl = false;
            this.txtCodGenero.DestacaValorNegativo = false;
            this.txtCodGenero.Enabled = false;
            this.txtCodGenero.Location = new Point(122, 14);
            this.txtCodGenero.MaxLength = 3;
            this.txtCodGenero.Name = "txtCodGenero";
            this.txtCodGenero.SelectedColor = SystemColors.Info;
            this.txtCodGenero.Size = new System.Drawing.Size(32, 20);
            this.txtCodGenero.TabIndex = 1;
            this.txtCodGenero.TextAlign = HorizontalAlignment.Right;
            this.txtCodGenero.UnSelectedColor = SystemColors.Window;
            this.txtCodGenero.TextChanged += new System.EventHandler(this.txtCodGenero_TextChanged);
            this.txtCodGenero.KeyDown += new KeyEventHandler(this.txtCodGenero_KeyDown);
            this.txtCodGenero.Leave += new System.EventHandler(this.txtCodGenero_Leave);
            // 
            // cbGenero
            // 
            this.cbGenero.AutoSize = true;
            this.cbGenero.Location = new Point(3, 16);
            this.cbGenero.Name = "cbGenero";
            this.cbGenero.Size = new System.Drawing.Size(61, 17);
            this.cbGenero.TabIndex = 0;
            this.cbGenero.Text = "Gênero";
            this.cbGenero.UseVisualStyleBackColor = true;
            this.cbGenero.CheckedChanged += new System.EventHandler(this.cbGenero_CheckedChanged);
            this.cbGenero.KeyDown += new KeyEventHandler(this.checkBox_KeyDown);
            // 
            // pnBotoes
            // 
            this.pnBotoes.BorderStyle = BorderStyle.Fixed3D;
            this.pnBotoes.Controls.Add(this.pbPercent);
            this.pnBotoes.Controls.Add(this.btnConfirmar);
            this.pnBotoes.Controls.Add(this.btnCancelar);
            this.pnBotoes.Dock = DockStyle.Bottom;
            this.pnBotoes.Location = new Point(0, 674);
            this.pnBotoes.Name = "pnBotoes";
            this.pnBotoes.Size = new System.Drawing.Size(801, 32);
            this.pnBotoes.TabIndex = 1;
            // 
            // pbPercent
            // 
            this.pbPercent.Location = new Point(2, 4);
            this.pbPercent.Name = "pbPercent";
            this.pbPercent.Size = new System.Drawing.Size(472, 23);
            this.pbPercent.TabIndex = 0;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.btnConfirmar.Location = new Point(537, 4);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new System.Drawing.Size(126, 23);
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.Text = "Confirmar  F3";
            this.btnConfirmar.UseVisualStyleBackColor = true;
            this.btnConfirmar.Click += new System.EventHandler(this.btnConfirmar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.btnCancelar.Location = new Point(669, 4);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(126, 23);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.Text = "Cancelar  F4";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // frmAlteracaoLote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(801, 706);
            this.Controls.Add(this.pnBotoes);
            this.Controls.Add(this.tcAlteracaoLote);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(950, 799);
            this.Name = "frmAlteracaoLote";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Alteração de Produtos em Lote";
            this.Load += new System.EventHandler(this.frmAlteracaoLote_Load);
            this.tcAlteracaoLote.ResumeLayout(false);
            this.tbProdutos.ResumeLayout(false);
            this.tbProdutos.PerformLayout();
            this.tbDados.ResumeLayout(false);
            this.pnCliente.ResumeLayout(false);
            this.pnDadosAlteracao.ResumeLayout(false);
            this.pnDadosAlteracao.PerformLayout();
            this.grpST.ResumeLayout(false);
            this.grpST.PerformLayout();
            this.grpCofins.ResumeLayout(false);
            this.grpCofins.PerformLayout();
            this.grpPis.ResumeLayout(false);
            this.grpPis.PerformLayout();
            this.gbWeb.ResumeLayout(false);
            this.gbWeb.PerformLayout();
            this.pnBotoes.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
