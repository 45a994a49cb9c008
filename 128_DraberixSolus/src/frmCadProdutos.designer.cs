using Draberix.Controls;
using Draberix.Models;
using System;
using System.Windows.Forms;

namespace Draberix.Solus
{
  public partial class frmCadProdutos : mdlBaseEdit
  {
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCadProdutos));
      this.tbBalancas = new System.Windows.Forms.TabPage();
      this.lblValidadeDias = new System.Windows.Forms.Label();
      this.lblDescrSetor = new System.Windows.Forms.Label();
      this.btnCodSetor = new System.Windows.Forms.Button();
      this.txtInfoBalanca = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtCodSetor = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtValidade = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtDescrBalanca = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblValidade = new System.Windows.Forms.Label();
      this.lblInfoBalanca = new System.Windows.Forms.Label();
      this.lblDescrBalanca = new System.Windows.Forms.Label();
      this.lblCodSetor = new System.Windows.Forms.Label();
      this.tbInfoComp = new System.Windows.Forms.TabPage();
      this.txtPontos = new Draberix.Controls.talsatorTextBox(this.components);
      this.label8 = new System.Windows.Forms.Label();
      this.grpInfoCompl = new System.Windows.Forms.GroupBox();
      this.chkUsaMidia = new System.Windows.Forms.CheckBox();
      this.chkProdutoGeraAux = new System.Windows.Forms.CheckBox();
      this.chkProdutoAux = new System.Windows.Forms.CheckBox();
      this.chkUtilizaPda = new System.Windows.Forms.CheckBox();
      this.grpFechamentoCego = new System.Windows.Forms.GroupBox();
      this.pnlTipoFechamento = new System.Windows.Forms.Panel();
      this.chkTipoFechamento = new System.Windows.Forms.CheckBox();
      this.grpTipoFechamento = new System.Windows.Forms.GroupBox();
      this.lblDescrTipoFechamento = new System.Windows.Forms.Label();
      this.btnTipoFechamento = new System.Windows.Forms.Button();
      this.txtIDTipoFechamento = new Draberix.Controls.talsatorTextBox(this.components);
      this.chkProdutoFechamento = new System.Windows.Forms.CheckBox();
      this.label69 = new System.Windows.Forms.Label();
      this.txtCodReferencia = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblLoja = new System.Windows.Forms.Label();
      this.btnPesqCodLoja = new System.Windows.Forms.Button();
      this.label59 = new System.Windows.Forms.Label();
      this.txtCodLoja = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtPctTaxaServico = new Draberix.Controls.talsatorTextBox(this.components);
      this.label58 = new System.Windows.Forms.Label();
      this.lblFamilia = new System.Windows.Forms.Label();
      this.btnIncluiFamilia = new System.Windows.Forms.Button();
      this.btnLocalizaFamilia = new System.Windows.Forms.Button();
      this.txtNrTerminal = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtFamilia = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtComissao = new Draberix.Controls.talsatorTextBox(this.components);
      this.label27 = new System.Windows.Forms.Label();
      this.label26 = new System.Windows.Forms.Label();
      this.label25 = new System.Windows.Forms.Label();
      this.tbEstoque = new System.Windows.Forms.TabPage();
      this.grpEstoqueAtual = new System.Windows.Forms.GroupBox();
      this.pnClienteEstoque = new System.Windows.Forms.Panel();
      this.lstEstoquesAtuais = new Draberix.Controls.talsatorListview();
      this.pnEstoqueAtualBotoes = new System.Windows.Forms.Panel();
      this.label62 = new System.Windows.Forms.Label();
      this.btnAdicionarEstoque = new System.Windows.Forms.Button();
      this.btnRemoverEstoque = new System.Windows.Forms.Button();
      this.txtEstMinimo = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtEstIdeal = new Draberix.Controls.talsatorTextBox(this.components);
      this.label31 = new System.Windows.Forms.Label();
      this.label30 = new System.Windows.Forms.Label();
      this.tbTributacao = new System.Windows.Forms.TabPage();
      this.tabImpostos = new System.Windows.Forms.TabControl();
      this.tabTribGeral = new System.Windows.Forms.TabPage();
      this.panel1 = new System.Windows.Forms.Panel();
      this.grpBeneficioFiscal = new System.Windows.Forms.GroupBox();
      this.txtCodBeneficioFiscal = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblBeneficioFiscal = new System.Windows.Forms.Label();
      this.grpIndProducaoEscalaRelevante = new System.Windows.Forms.GroupBox();
      this.txtCnpjFabricante = new System.Windows.Forms.MaskedTextBox();
      this.lblCnpjFabri = new System.Windows.Forms.Label();
      this.chkProduzidoEscalaRele = new System.Windows.Forms.CheckBox();
      this.grpCEST = new System.Windows.Forms.GroupBox();
      this.lblDescricaoCEST = new System.Windows.Forms.Label();
      this.txtCodCEST = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblCest = new System.Windows.Forms.Label();
      this.btnProcuraCEST = new System.Windows.Forms.Button();
      this.grpCfop = new System.Windows.Forms.GroupBox();
      this.lblCfopEntrada = new System.Windows.Forms.Label();
      this.txtCfopEntrada = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnCfopEntrada = new System.Windows.Forms.Button();
      this.lblDescCfopEntrada = new System.Windows.Forms.Label();
      this.label29 = new System.Windows.Forms.Label();
      this.txtCfop = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnPesqCfop = new System.Windows.Forms.Button();
      this.lblCfop = new System.Windows.Forms.Label();
      this.grpNcm = new System.Windows.Forms.GroupBox();
      this.lblDescricaoNCM = new System.Windows.Forms.Label();
      this.label70 = new System.Windows.Forms.Label();
      this.txtExIpi = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnProcuraNCM = new System.Windows.Forms.Button();
      this.txtCodNCM = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblExIpi = new System.Windows.Forms.Label();
      this.grpAliquota = new System.Windows.Forms.GroupBox();
      this.lblIpi = new System.Windows.Forms.Label();
      this.txtIPI = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnIpi = new System.Windows.Forms.Button();
      this.label36 = new System.Windows.Forms.Label();
      this.tabTribICMS = new System.Windows.Forms.TabPage();
      this.pnlTributacao = new System.Windows.Forms.Panel();
      this.label79 = new System.Windows.Forms.Label();
      this.txtFCPST = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblFCPST = new System.Windows.Forms.Label();
      this.label76 = new System.Windows.Forms.Label();
      this.txtFCP = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblFCP = new System.Windows.Forms.Label();
      this.label78 = new System.Windows.Forms.Label();
      this.txtPercDesonecaraoIcms = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblPercDeson = new System.Windows.Forms.Label();
      this.cmbMotDesonIcms = new System.Windows.Forms.ComboBox();
      this.lblMotivoDesonIcms = new System.Windows.Forms.Label();
      this.cmbModalidadeBCIcmsST = new System.Windows.Forms.ComboBox();
      this.lblModBCIcmsST = new System.Windows.Forms.Label();
      this.lblModBCIcms = new System.Windows.Forms.Label();
      this.cmbModBCIcms = new System.Windows.Forms.ComboBox();
      this.lblOCodCSOSN = new System.Windows.Forms.Label();
      this.lblOTrib = new System.Windows.Forms.Label();
      this.gbST = new System.Windows.Forms.GroupBox();
      this.txtReducaoST = new Draberix.Controls.talsatorTextBox(this.components);
      this.label72 = new System.Windows.Forms.Label();
      this.label73 = new System.Windows.Forms.Label();
      this.label64 = new System.Windows.Forms.Label();
      this.label68 = new System.Windows.Forms.Label();
      this.txtPercSubTribMVA = new Draberix.Controls.talsatorTextBox(this.components);
      this.label71 = new System.Windows.Forms.Label();
      this.txtPercAliqSubTribNF = new Draberix.Controls.talsatorTextBox(this.components);
      this.label53 = new System.Windows.Forms.Label();
      this.label63 = new System.Windows.Forms.Label();
      this.cbTipoSubTrib = new Draberix.Controls.talsatorCombobox(this.components);
      this.chkDiferimentoICMS = new System.Windows.Forms.CheckBox();
      this.label74 = new System.Windows.Forms.Label();
      this.label28 = new System.Windows.Forms.Label();
      this.label24 = new System.Windows.Forms.Label();
      this.grpICMS = new System.Windows.Forms.GroupBox();
      this.btnPesqAliqProduto = new System.Windows.Forms.Button();
      this.btnEcf = new System.Windows.Forms.Button();
      this.lblAliqProduto = new System.Windows.Forms.Label();
      this.txtAliqProduto = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnNf = new System.Windows.Forms.Button();
      this.label67 = new System.Windows.Forms.Label();
      this.lblEcf = new System.Windows.Forms.Label();
      this.lblNf = new System.Windows.Forms.Label();
      this.txtECF = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtNF = new Draberix.Controls.talsatorTextBox(this.components);
      this.label32 = new System.Windows.Forms.Label();
      this.label33 = new System.Windows.Forms.Label();
      this.lblCodCSOSN = new System.Windows.Forms.Label();
      this.btnPesqCSOSN = new System.Windows.Forms.Button();
      this.label34 = new System.Windows.Forms.Label();
      this.txtCodCSOSN = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtReducao = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblDescCSOSN = new System.Windows.Forms.Label();
      this.label35 = new System.Windows.Forms.Label();
      this.lblTrib = new System.Windows.Forms.Label();
      this.lblTributacao = new System.Windows.Forms.Label();
      this.txtTributacao = new Draberix.Controls.talsatorTextBox(this.components);
      this.label65 = new System.Windows.Forms.Label();
      this.label66 = new System.Windows.Forms.Label();
      this.txtCodGrupoFiscal = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnTributacao = new System.Windows.Forms.Button();
      this.txtIcmsCredito = new Draberix.Controls.talsatorTextBox(this.components);
      this.tabTribPISCOFINS = new System.Windows.Forms.TabPage();
      this.pnlPISCOFINS = new System.Windows.Forms.Panel();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.txtCstCodPisVenda = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblCstTipoPis = new System.Windows.Forms.Label();
      this.lblPercPis = new System.Windows.Forms.Label();
      this.btnCstPesqPisVenda = new System.Windows.Forms.Button();
      this.lblCstDescricaoPisVenda = new System.Windows.Forms.Label();
      this.txtPercPis = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblCstPisVenda = new System.Windows.Forms.Label();
      this.lblCodNaturezaReceitaPis = new System.Windows.Forms.Label();
      this.txtIdNaturezaReceitaPis = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblDescNaturezaReceitaPis = new System.Windows.Forms.Label();
      this.btnNaturezaReceitaPis = new System.Windows.Forms.Button();
      this.lblNaturezaReceitaPis = new System.Windows.Forms.Label();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.lblPercPisEntrada = new System.Windows.Forms.Label();
      this.lblCstPisCompra = new System.Windows.Forms.Label();
      this.txtPercPisEntrada = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblCstDescricaoPisCompra = new System.Windows.Forms.Label();
      this.txtCstCodPisCompra = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnCstPesqPisCompra = new System.Windows.Forms.Button();
      this.label77 = new System.Windows.Forms.Label();
      this.lblDescBaseCalcCredPis = new System.Windows.Forms.Label();
      this.lblBaseCalcCredPis = new System.Windows.Forms.Label();
      this.btnBaseCalcCredPis = new System.Windows.Forms.Button();
      this.txtIdBaseCalcCredPis = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblCodBaseCalcCredPis = new System.Windows.Forms.Label();
      this.lblCodTipoCredApurPis = new System.Windows.Forms.Label();
      this.lblTipoCredApurPis = new System.Windows.Forms.Label();
      this.btnTipoCredApurPis = new System.Windows.Forms.Button();
      this.lblDescTipoCredApurPis = new System.Windows.Forms.Label();
      this.txtIdTipoCredApurPis = new Draberix.Controls.talsatorTextBox(this.components);
      this.label61 = new System.Windows.Forms.Label();
      this.lblPis = new System.Windows.Forms.Label();
      this.txtPis = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnPis = new System.Windows.Forms.Button();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.groupBox7 = new System.Windows.Forms.GroupBox();
      this.lblNaturezaReceitaCofins = new System.Windows.Forms.Label();
      this.btnNaturezaReceitaCofins = new System.Windows.Forms.Button();
      this.txtIdNaturezaReceitaCofins = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblPercCofins = new System.Windows.Forms.Label();
      this.lblDescnaturezaReceitaCofins = new System.Windows.Forms.Label();
      this.txtPercCofins = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblCodNaturezaReceitaCofins = new System.Windows.Forms.Label();
      this.lblCstTipoCofins = new System.Windows.Forms.Label();
      this.btnCstPesqCofinsVenda = new System.Windows.Forms.Button();
      this.lblCstCofinsVenda = new System.Windows.Forms.Label();
      this.txtCstCodCofinsVenda = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblCstDescricaoCofinsVenda = new System.Windows.Forms.Label();
      this.groupBox6 = new System.Windows.Forms.GroupBox();
      this.lblPercCofinsEntrada = new System.Windows.Forms.Label();
      this.lblCstCofinsCompra = new System.Windows.Forms.Label();
      this.lblCstDescricaoCofinsCompra = new System.Windows.Forms.Label();
      this.txtPercCofinsEntrada = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtCstCodCofinsCompra = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnCstPesqCofinsCompra = new System.Windows.Forms.Button();
      this.label80 = new System.Windows.Forms.Label();
      this.lblBaseCalcCredCofins = new System.Windows.Forms.Label();
      this.btnBaseCalcCredCofins = new System.Windows.Forms.Button();
      this.txtIdBaseCalcCredCofins = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblTipoCredApurCofins = new System.Windows.Forms.Label();
      this.lblCodTipoCredApurCofins = new System.Windows.Forms.Label();
      this.btnTipoCredApurCofins = new System.Windows.Forms.Button();
      this.lblCodBaseCalcCredCofins = new System.Windows.Forms.Label();
      this.lblDescBaseCalcCredCofins = new System.Windows.Forms.Label();
      this.lblDescTipoCredApurCofins = new System.Windows.Forms.Label();
      this.txtIdTipoCredApurCofins = new Draberix.Controls.talsatorTextBox(this.components);
      this.label60 = new System.Windows.Forms.Label();
      this.lblCofins = new System.Windows.Forms.Label();
      this.txtCofins = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnCofins = new System.Windows.Forms.Button();
      this.grpModeloTributacao = new System.Windows.Forms.GroupBox();
      this.lblModeloTributacao = new System.Windows.Forms.Label();
      this.txtCodModelo = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnBuscaModelo = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.lblDtCadastro = new System.Windows.Forms.Label();
      this.lblDtAlteracao = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.label16 = new System.Windows.Forms.Label();
      this.label17 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.label19 = new System.Windows.Forms.Label();
      this.label20 = new System.Windows.Forms.Label();
      this.label21 = new System.Windows.Forms.Label();
      this.label22 = new System.Windows.Forms.Label();
      this.btnIncluir = new System.Windows.Forms.Button();
      this.txtGenero = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtSubGrupo = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtDescricao = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtCodBarra = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtGrupo = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtDescrPDV = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtPrecoCusto = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtMargBruta = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtMargParam = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtPrecoMedio = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtObs = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtPrecoEntrada = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtPrecoVenda = new Draberix.Controls.talsatorTextBox(this.components);
      this.chkPesavel = new System.Windows.Forms.CheckBox();
      this.chkImprimirEtq = new System.Windows.Forms.CheckBox();
      this.chkCombustivel = new System.Windows.Forms.CheckBox();
      this.chkServico = new System.Windows.Forms.CheckBox();
      this.chkPegarPeso = new System.Windows.Forms.CheckBox();
      this.chkCelular = new System.Windows.Forms.CheckBox();
      this.chkEmbalagem = new System.Windows.Forms.CheckBox();
      this.chkComposicao = new System.Windows.Forms.CheckBox();
      this.chkInativo = new System.Windows.Forms.CheckBox();
      this.pnlGenGrupo = new System.Windows.Forms.Panel();
      this.btnAddSubGrupo = new System.Windows.Forms.Button();
      this.btnAddGrupo = new System.Windows.Forms.Button();
      this.btnAddGenero = new System.Windows.Forms.Button();
      this.lblSubGrupo = new System.Windows.Forms.Label();
      this.lblGrupo = new System.Windows.Forms.Label();
      this.lblGenero = new System.Windows.Forms.Label();
      this.btnGenero = new System.Windows.Forms.Button();
      this.btnGrupo = new System.Windows.Forms.Button();
      this.btnSubGrupo = new System.Windows.Forms.Button();
      this.grpValores = new System.Windows.Forms.GroupBox();
      this.label82 = new System.Windows.Forms.Label();
      this.txtPrecoPorUnidadeMedida = new Draberix.Controls.talsatorTextBox(this.components);
      this.grpOpcoes = new System.Windows.Forms.GroupBox();
      this.chkImpItensComposicao = new System.Windows.Forms.CheckBox();
      this.chkComissao = new System.Windows.Forms.CheckBox();
      this.chkSeparaUnidades = new System.Windows.Forms.CheckBox();
      this.chkExigeIdentificacaoCli = new System.Windows.Forms.CheckBox();
      this.chkPedeReceita = new System.Windows.Forms.CheckBox();
      this.chkPedeNumSerie = new System.Windows.Forms.CheckBox();
      this.cbGrade = new System.Windows.Forms.CheckBox();
      this.tbLocalizacao = new System.Windows.Forms.TabPage();
      this.txtCorredor = new Draberix.Controls.talsatorTextBox(this.components);
      this.label37 = new System.Windows.Forms.Label();
      this.tbAlternativo = new System.Windows.Forms.TabPage();
      this.grpCodAlternativo = new System.Windows.Forms.GroupBox();
      this.lstAlter = new Draberix.Controls.talsatorListview();
      this.btnRemoverAlternativo = new System.Windows.Forms.Button();
      this.btnAdicionarAlternativo = new System.Windows.Forms.Button();
      this.txtCodAlternativo = new Draberix.Controls.talsatorTextBox(this.components);
      this.label38 = new System.Windows.Forms.Label();
      this.tbFornecedor = new System.Windows.Forms.TabPage();
      this.label23 = new System.Windows.Forms.Label();
      this.btnRemoverFornecedor = new System.Windows.Forms.Button();
      this.btnAdicionarFornecedor = new System.Windows.Forms.Button();
      this.lstFornecedor = new Draberix.Controls.talsatorListview();
      this.tbEmbalagemCompos = new System.Windows.Forms.TabPage();
      this.label52 = new System.Windows.Forms.Label();
      this.label51 = new System.Windows.Forms.Label();
      this.txtDesc = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtDescPerc = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblMargemBruta = new System.Windows.Forms.Label();
      this.label44 = new System.Windows.Forms.Label();
      this.lblTotalVenda = new System.Windows.Forms.Label();
      this.label42 = new System.Windows.Forms.Label();
      this.lblCustoTotal = new System.Windows.Forms.Label();
      this.label40 = new System.Windows.Forms.Label();
      this.btnAdicionarEmbComp = new System.Windows.Forms.Button();
      this.btnRemoverEmbalagemComposição = new System.Windows.Forms.Button();
      this.txtQuantidade = new Draberix.Controls.talsatorTextBox(this.components);
      this.label39 = new System.Windows.Forms.Label();
      this.lstEmbalagem = new Draberix.Controls.talsatorListview();
      this.tbInfoTecnica = new System.Windows.Forms.TabPage();
      this.grpDescricaoTecnica = new System.Windows.Forms.GroupBox();
      this.txtDescricaoTecnica = new Draberix.Controls.talsatorTextBox(this.components);
      this.groupBox8 = new System.Windows.Forms.GroupBox();
      this.txtBruto = new Draberix.Controls.talsatorTextBox(this.components);
      this.label46 = new System.Windows.Forms.Label();
      this.txtLiquido = new Draberix.Controls.talsatorTextBox(this.components);
      this.label45 = new System.Windows.Forms.Label();
      this.grpDimensoes = new System.Windows.Forms.GroupBox();
      this.cmbTipoMedida = new Draberix.Controls.talsatorCombobox(this.components);
      this.label50 = new System.Windows.Forms.Label();
      this.txtProfundidade = new Draberix.Controls.talsatorTextBox(this.components);
      this.label47 = new System.Windows.Forms.Label();
      this.txtAltura = new Draberix.Controls.talsatorTextBox(this.components);
      this.label49 = new System.Windows.Forms.Label();
      this.txtLargura = new Draberix.Controls.talsatorTextBox(this.components);
      this.label48 = new System.Windows.Forms.Label();
      this.grpGarantia = new System.Windows.Forms.GroupBox();
      this.label43 = new System.Windows.Forms.Label();
      this.label41 = new System.Windows.Forms.Label();
      this.cmbPeriodo = new Draberix.Controls.talsatorCombobox(this.components);
      this.txtQtde = new Draberix.Controls.talsatorTextBox(this.components);
      this.tbItensAcess = new System.Windows.Forms.TabPage();
      this.btnRemoverAcessorio = new System.Windows.Forms.Button();
      this.btnAdicionarAcessorio = new System.Windows.Forms.Button();
      this.lstItensAcessorios = new Draberix.Controls.talsatorListview();
      this.lblCod = new System.Windows.Forms.Label();
      this.grpTipoProduto = new System.Windows.Forms.GroupBox();
      this.lblDescrTipoProduto = new System.Windows.Forms.Label();
      this.txtCodTipo = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnAddTipoProd = new System.Windows.Forms.Button();
      this.btnConsultTipoProd = new System.Windows.Forms.Button();
      this.label54 = new System.Windows.Forms.Label();
      this.tbWeb = new System.Windows.Forms.TabPage();
      this.lblCustTotal = new System.Windows.Forms.Label();
      this.txtMargProdWeb = new Draberix.Controls.talsatorTextBox(this.components);
      this.label57 = new System.Windows.Forms.Label();
      this.label56 = new System.Windows.Forms.Label();
      this.chkDestacaProd = new System.Windows.Forms.CheckBox();
      this.chkPublicaProd = new System.Windows.Forms.CheckBox();
      this.label55 = new System.Windows.Forms.Label();
      this.txtValorProdWeb = new Draberix.Controls.talsatorTextBox(this.components);
      this.tbImagens = new System.Windows.Forms.TabPage();
      this.pnPreviewImage = new System.Windows.Forms.Panel();
      this.previewImage = new System.Windows.Forms.PictureBox();
      this.grpImagensSelecionadas = new System.Windows.Forms.GroupBox();
      this.pnBotoes = new System.Windows.Forms.Panel();
      this.btnDesvincImag = new System.Windows.Forms.Button();
      this.btnVincularImagem = new System.Windows.Forms.Button();
      this.lstImagensVinculadas = new Draberix.Controls.talsatorListview();
      this.grpImagensProduto = new System.Windows.Forms.GroupBox();
      this.picCarregando = new System.Windows.Forms.PictureBox();
      this.btnRemoverImagem = new System.Windows.Forms.Button();
      this.lstImagensAtuais = new Draberix.Controls.talsatorListview();
      this.odImagem = new System.Windows.Forms.OpenFileDialog();
      this.tbItensSimilares = new System.Windows.Forms.TabPage();
      this.btnRemoverSimilar = new System.Windows.Forms.Button();
      this.btnAdicionarSimilar = new System.Windows.Forms.Button();
      this.lstItensSimilares = new Draberix.Controls.talsatorListview();
      this.txtUndCompra = new Draberix.Controls.talsatorTextBox(this.components);
      this.txtUnidade = new Draberix.Controls.talsatorTextBox(this.components);
      this.label15 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.lblUndCompra = new System.Windows.Forms.Label();
      this.pnlUnidade = new System.Windows.Forms.Panel();
      this.txtQtdPorUnidadeMedida = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblQtdPorUnidade = new System.Windows.Forms.Label();
      this.txtQtdEmbalagem = new Draberix.Controls.talsatorTextBox(this.components);
      this.lblUnidade = new System.Windows.Forms.Label();
      this.btnUndCompra = new System.Windows.Forms.Button();
      this.btnUnidade = new System.Windows.Forms.Button();
      this.tabImpressaoRemota = new System.Windows.Forms.TabPage();
      this.gbSetorKds = new System.Windows.Forms.GroupBox();
      this.label81 = new System.Windows.Forms.Label();
      this.lblSetorKds = new System.Windows.Forms.Label();
      this.txtCodSetorKds = new Draberix.Controls.talsatorTextBox(this.components);
      this.btnPesqSetorKds = new System.Windows.Forms.Button();
      this.lblInfoImpRemota = new System.Windows.Forms.Label();
      this.grpImpSimples = new System.Windows.Forms.GroupBox();
      this.cmbImpRemotasSimples = new System.Windows.Forms.ComboBox();
      this.lblImpSimples = new System.Windows.Forms.Label();
      this.grpImpMultipla = new System.Windows.Forms.GroupBox();
      this.gridViewImpRemota = new System.Windows.Forms.DataGridView();
      this.colOrigem = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.cmbImpRemota = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.btnRemoverTodasOrigensImp = new System.Windows.Forms.Button();
      this.cmbOrigemImp = new Draberix.Controls.talsatorCombobox(this.components);
      this.btnAdicionarOrigem = new System.Windows.Forms.Button();
      this.btnRemoverOrigensImp = new System.Windows.Forms.Button();
      this.label7 = new System.Windows.Forms.Label();
      this.txtCodFabr = new Draberix.Controls.talsatorTextBox(this.components);
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.lblIdPromo = new System.Windows.Forms.Label();
      this.lblVctoPromo = new System.Windows.Forms.Label();
      this.lblPrecoPromo = new System.Windows.Forms.Label();
      this.btnCodBarra = new System.Windows.Forms.Button();
      this.btnHelpSped = new System.Windows.Forms.Button();
      this.tabValidade = new System.Windows.Forms.TabPage();
      this.label75 = new System.Windows.Forms.Label();
      this.talsatorAccessClient = new Draberix.Controls.AccessControl.talsatorAccess_Client(this.components);
      this.tabAuxiliares = new System.Windows.Forms.TabPage();
      this.btnAdicionarProdutoAuxiliar = new System.Windows.Forms.Button();
      this.btnRemoverProdutoAuxiliar = new System.Windows.Forms.Button();
      this.txtQuantidadeProdutoAuxiliar = new Draberix.Controls.talsatorTextBox(this.components);
      this.label90 = new System.Windows.Forms.Label();
      this.lstAuxiliares = new Draberix.Controls.talsatorListview();
      this.tbGeneral.SuspendLayout();
      this.tcEdit.SuspendLayout();
      this.tbBalancas.SuspendLayout();
      this.tbInfoComp.SuspendLayout();
      this.grpInfoCompl.SuspendLayout();
      this.grpFechamentoCego.SuspendLayout();
      this.pnlTipoFechamento.SuspendLayout();
      this.grpTipoFechamento.SuspendLayout();
      this.tbEstoque.SuspendLayout();
      this.grpEstoqueAtual.SuspendLayout();
      this.pnClienteEstoque.SuspendLayout();
      this.pnEstoqueAtualBotoes.SuspendLayout();
      this.tbTributacao.SuspendLayout();
      this.tabImpostos.SuspendLayout();
      this.tabTribGeral.SuspendLayout();
      this.panel1.SuspendLayout();
      this.grpBeneficioFiscal.SuspendLayout();
      this.grpIndProducaoEscalaRelevante.SuspendLayout();
      this.grpCEST.SuspendLayout();
      this.grpCfop.SuspendLayout();
      this.grpNcm.SuspendLayout();
      this.grpAliquota.SuspendLayout();
      this.tabTribICMS.SuspendLayout();
      this.pnlTributacao.SuspendLayout();
      this.gbST.SuspendLayout();
      this.grpICMS.SuspendLayout();
      this.tabTribPISCOFINS.SuspendLayout();
      this.pnlPISCOFINS.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.groupBox5.SuspendLayout();
      this.groupBox4.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox7.SuspendLayout();
      this.groupBox6.SuspendLayout();
      this.grpModeloTributacao.SuspendLayout();
      this.pnlGenGrupo.SuspendLayout();
      this.grpValores.SuspendLayout();
      this.grpOpcoes.SuspendLayout();
      this.tbLocalizacao.SuspendLayout();
      this.tbAlternativo.SuspendLayout();
      this.grpCodAlternativo.SuspendLayout();
      this.tbFornecedor.SuspendLayout();
      this.tbEmbalagemCompos.SuspendLayout();
      this.tbInfoTecnica.SuspendLayout();
      this.grpDescricaoTecnica.SuspendLayout();
      this.groupBox8.SuspendLayout();
      this.grpDimensoes.SuspendLayout();
      this.grpGarantia.SuspendLayout();
      this.tbItensAcess.SuspendLayout();
      this.grpTipoProduto.SuspendLayout();
      this.tbWeb.SuspendLayout();
      this.tbImagens.SuspendLayout();
      this.pnPreviewImage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.previewImage)).BeginInit();
      this.grpImagensSelecionadas.SuspendLayout();
      this.pnBotoes.SuspendLayout();
      this.grpImagensProduto.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picCarregando)).BeginInit();
      this.tbItensSimilares.SuspendLayout();
      this.pnlUnidade.SuspendLayout();
      this.tabImpressaoRemota.SuspendLayout();
      this.gbSetorKds.SuspendLayout();
      this.grpImpSimples.SuspendLayout();
      this.grpImpMultipla.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewImpRemota)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.tabValidade.SuspendLayout();
      this.tabAuxiliares.SuspendLayout();
      this.SuspendLayout();
      // 
      // tbGeneral
      // 
      this.tbGeneral.Controls.Add(this.lblPrecoPromo);
      this.tbGeneral.Controls.Add(this.lblVctoPromo);
      this.tbGeneral.Controls.Add(this.txtObs);
      this.tbGeneral.Controls.Add(this.lblIdPromo);
      this.tbGeneral.Controls.Add(this.label22);
      this.tbGeneral.Controls.Add(this.groupBox1);
      this.tbGeneral.Controls.Add(this.txtCodFabr);
      this.tbGeneral.Controls.Add(this.grpTipoProduto);
      this.tbGeneral.Controls.Add(this.lblCod);
      this.tbGeneral.Controls.Add(this.grpOpcoes);
      this.tbGeneral.Controls.Add(this.grpValores);
      this.tbGeneral.Controls.Add(this.pnlUnidade);
      this.tbGeneral.Controls.Add(this.pnlGenGrupo);
      this.tbGeneral.Controls.Add(this.txtDescrPDV);
      this.tbGeneral.Controls.Add(this.txtCodBarra);
      this.tbGeneral.Controls.Add(this.txtDescricao);
      this.tbGeneral.Controls.Add(this.btnCodBarra);
      this.tbGeneral.Controls.Add(this.btnIncluir);
      this.tbGeneral.Controls.Add(this.label12);
      this.tbGeneral.Controls.Add(this.lblDtAlteracao);
      this.tbGeneral.Controls.Add(this.lblDtCadastro);
      this.tbGeneral.Controls.Add(this.label6);
      this.tbGeneral.Controls.Add(this.label5);
      this.tbGeneral.Controls.Add(this.label4);
      this.tbGeneral.Controls.Add(this.label3);
      this.tbGeneral.Controls.Add(this.label2);
      this.tbGeneral.Controls.Add(this.label1);
      this.tbGeneral.Location = new System.Drawing.Point(4, 40);
      this.tbGeneral.Margin = new System.Windows.Forms.Padding(4);
      this.tbGeneral.Padding = new System.Windows.Forms.Padding(4);
      this.tbGeneral.Size = new System.Drawing.Size(733, 491);
      // 
      // tcEdit
      // 
      this.tcEdit.Controls.Add(this.tbBalancas);
      this.tcEdit.Controls.Add(this.tbInfoComp);
      this.tcEdit.Controls.Add(this.tbEstoque);
      this.tcEdit.Controls.Add(this.tbTributacao);
      this.tcEdit.Controls.Add(this.tbLocalizacao);
      this.tcEdit.Controls.Add(this.tbAlternativo);
      this.tcEdit.Controls.Add(this.tbFornecedor);
      this.tcEdit.Controls.Add(this.tbEmbalagemCompos);
      this.tcEdit.Controls.Add(this.tbInfoTecnica);
      this.tcEdit.Controls.Add(this.tbItensAcess);
      this.tcEdit.Controls.Add(this.tbItensSimilares);
      this.tcEdit.Controls.Add(this.tbWeb);
      this.tcEdit.Controls.Add(this.tbImagens);
      this.tcEdit.Controls.Add(this.tabImpressaoRemota);
      this.tcEdit.Controls.Add(this.tabValidade);
      this.tcEdit.Controls.Add(this.tabAuxiliares);
      this.tcEdit.Location = new System.Drawing.Point(7, 5);
      this.tcEdit.Margin = new System.Windows.Forms.Padding(4);
      this.tcEdit.Multiline = true;
      this.tcEdit.Size = new System.Drawing.Size(741, 535);
      this.tcEdit.TabIndex = 0;
      this.tcEdit.Tag = "";
      this.tcEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tcEdit_KeyDown);
      this.tcEdit.Controls.SetChildIndex(this.tabAuxiliares, 0);
      this.tcEdit.Controls.SetChildIndex(this.tabValidade, 0);
      this.tcEdit.Controls.SetChildIndex(this.tabImpressaoRemota, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbImagens, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbWeb, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbItensSimilares, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbItensAcess, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbInfoTecnica, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbEmbalagemCompos, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbFornecedor, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbAlternativo, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbLocalizacao, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbTributacao, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbEstoque, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbInfoComp, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbBalancas, 0);
      this.tcEdit.Controls.SetChildIndex(this.tbGeneral, 0);
      // 
      // btnCancelar
      // 
      this.btnCancelar.Location = new System.Drawing.Point(658, 546);
      this.btnCancelar.Margin = new System.Windows.Forms.Padding(5);
      this.btnCancelar.TabIndex = 2;
      // 
      // btnConfirmar
      // 
      this.btnConfirmar.Location = new System.Drawing.Point(562, 546);
      this.btnConfirmar.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
      this.btnConfirmar.TabIndex = 1;
      // 
      // tbBalancas
      // 
      this.tbBalancas.Controls.Add(this.lblValidadeDias);
      this.tbBalancas.Controls.Add(this.lblDescrSetor);
      this.tbBalancas.Controls.Add(this.btnCodSetor);
      this.tbBalancas.Controls.Add(this.txtInfoBalanca);
      this.tbBalancas.Controls.Add(this.txtCodSetor);
      this.tbBalancas.Controls.Add(this.txtValidade);
      this.tbBalancas.Controls.Add(this.txtDescrBalanca);
      this.tbBalancas.Controls.Add(this.lblValidade);
      this.tbBalancas.Controls.Add(this.lblInfoBalanca);
      this.tbBalancas.Controls.Add(this.lblDescrBalanca);
      this.tbBalancas.Controls.Add(this.lblCodSetor);
      this.tbBalancas.Location = new System.Drawing.Point(4, 40);
      this.tbBalancas.Name = "tbBalancas";
      this.tbBalancas.Padding = new System.Windows.Forms.Padding(3);
      this.tbBalancas.Size = new System.Drawing.Size(733, 491);
      this.tbBalancas.TabIndex = 1;
      this.tbBalancas.Text = "Balanças";
      this.tbBalancas.UseVisualStyleBackColor = true;
      // 
      // lblValidadeDias
      // 
      this.lblValidadeDias.AutoSize = true;
      this.lblValidadeDias.Location = new System.Drawing.Point(169, 67);
      this.lblValidadeDias.Name = "lblValidadeDias";
      this.lblValidadeDias.Size = new System.Drawing.Size(34, 13);
      this.lblValidadeDias.TabIndex = 9;
      this.lblValidadeDias.Text = "(Dias)";
      // 
      // lblDescrSetor
      // 
      this.lblDescrSetor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lblDescrSetor.Location = new System.Drawing.Point(202, 12);
      this.lblDescrSetor.Name = "lblDescrSetor";
      this.lblDescrSetor.Size = new System.Drawing.Size(204, 20);
      this.lblDescrSetor.TabIndex = 3;
      this.lblDescrSetor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnCodSetor
      // 
      this.btnCodSetor.Location = new System.Drawing.Point(169, 10);
      this.btnCodSetor.Name = "btnCodSetor";
      this.btnCodSetor.Size = new System.Drawing.Size(27, 23);
      this.btnCodSetor.TabIndex = 1;
      this.btnCodSetor.UseVisualStyleBackColor = true;
      this.btnCodSetor.Click += new System.EventHandler(this.btnCodSetor_Click);
      // 
      // txtInfoBalanca
      // 
      this.txtInfoBalanca.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 210);
      this.txtInfoBalanca.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.txtInfoBalanca.DestacaValorNegativo = false;
      this.txtInfoBalanca.Location = new System.Drawing.Point(87, 90);
      this.txtInfoBalanca.MaxLength = 250;
      this.txtInfoBalanca.Multiline = true;
      this.txtInfoBalanca.Name = "txtInfoBalanca";
      this.txtInfoBalanca.SelectedColor = System.Drawing.SystemColors.Info;
      this.txtInfoBalanca.Size = new System.Drawing.Size(319, 92);
      this.txtInfoBalanca.TabIndex = 4;
      this.txtInfoBalanca.UnSelectedColor = System.Drawing.SystemColors.Window;
      // 
      // txtCodSetor
      // 
      this.txtCodSetor.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 213);
      this.txtCodSetor.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.txtCodSetor.AutoFormat = false;
      this.txtCodSetor.AutoSelectNextControl = false;
      this.txtCodSetor.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.atNumeric;
      this.txtCodSetor.DestacaValorNegativo = false;
      this.txtCodSetor.Location = new System.Drawing.Point(87, 12);
      this.txtCodSetor.Name = "txtCodSetor";
      this.txtCodSetor.SelectedColor = System.Drawing.SystemColors.Info;
      this.txtCodSetor.Size = new System.Drawing.Size(76, 20);
      this.txtCodSetor.TabIndex = 0;
      this.txtCodSetor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.txtCodSetor.UnSelectedColor = System.Drawing.SystemColors.Window;
      this.txtCodSetor.TextChanged += new System.EventHandler(this.txtCodSetor_TextChanged);
      this.txtCodSetor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodSetor_KeyDown);
      this.txtCodSetor.Leave += new System.EventHandler(this.txtCodSetor_Leave);
      // 
      // txtValidade
      // 
      this.txtValidade.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 216);
      this.txtValidade.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.txtValidade.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.atNumeric;
      this.txtValidade.DestacaValorNegativo = false;
      this.txtValidade.Location = new System.Drawing.Point(87, 64);
      this.txtValidade.MaxLength = 3;
      this.txtValidade.Name = "txtValidade";
      this.txtValidade.SelectedColor = System.Drawing.SystemColors.Info;
      this.txtValidade.Size = new System.Drawing.Size(76, 20);
      this.txtValidade.TabIndex = 3;
      this.txtValidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.txtValidade.UnSelectedColor = System.Drawing.SystemColors.Window;
      // 
      // txtDescrBalanca
      // 
      this.txtDescrBalanca.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 219);
      this.txtDescrBalanca.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.txtDescrBalanca.DestacaValorNegativo = false;
      this.txtDescrBalanca.Location = new System.Drawing.Point(87, 38);
      this.txtDescrBalanca.MaxLength = 30;
      this.txtDescrBalanca.Name = "txtDescrBalanca";
      this.txtDescrBalanca.SelectedColor = System.Drawing.SystemColors.Info;
      this.txtDescrBalanca.Size = new System.Drawing.Size(319, 20);
      this.txtDescrBalanca.TabIndex = 2;
      this.txtDescrBalanca.UnSelectedColor = System.Drawing.SystemColors.Window;
      // 
      // lblValidade
      // 
      this.lblValidade.AutoSize = true;
      this.lblValidade.Location = new System.Drawing.Point(9, 67);
      this.lblValidade.Name = "lblValidade";
      this.lblValidade.Size = new System.Drawing.Size(51, 13);
      this.lblValidade.TabIndex = 8;
      this.lblValidade.Text = "Validade:";
      // 
      // lblInfoBalanca
      // 
      this.lblInfoBalanca.AutoSize = true;
      this.lblInfoBalanca.Location = new System.Drawing.Point(9, 93);
      this.lblInfoBalanca.Name = "lblInfoBalanca";
      this.lblInfoBalanca.Size = new System.Drawing.Size(68, 13);
      this.lblInfoBalanca.TabIndex = 6;
      this.lblInfoBalanca.Text = "Informações:";
      // 
      // lblDescrBalanca
      // 
      this.lblDescrBalanca.AutoSize = true;
      this.lblDescrBalanca.Location = new System.Drawing.Point(9, 41);
      this.lblDescrBalanca.Name = "lblDescrBalanca";
      this.lblDescrBalanca.Size = new System.Drawing.Size(58, 13);
      this.lblDescrBalanca.TabIndex = 4;
      this.lblDescrBalanca.Text = "Descrição:";
      // 
      // lblCodSetor
      // 
      this.lblCodSetor.AutoSize = true;
      this.lblCodSetor.Location = new System.Drawing.Point(9, 15);
      this.lblCodSetor.Name = "lblCodSetor";
      this.lblCodSetor.Size = new System.Drawing.Size(60, 13);
      this.lblCodSetor.TabIndex = 0;
      this.lblCodSetor.Text = "Cód. Setor:";
      // 
      // tbInfoComp
      // 
      this.tbInfoComp.Controls.Add(this.txtPontos);
      this.tbInfoComp.Controls.Add(this.label8);
      this.tbInfoComp.Controls.Add(this.grpInfoCompl);
      this.tbInfoComp.Controls.Add(this.grpFechamentoCego);
      this.tbInfoComp.Controls.Add(this.label69);
      this.tbInfoComp.Controls.Add(this.txtCodReferencia);
      this.tbInfoComp.Controls.Add(this.lblLoja);
      this.tbInfoComp.Controls.Add(this.btnPesqCodLoja);
      this.tbInfoComp.Controls.Add(this.label59);
      this.tbInfoComp.Controls.Add(this.txtCodLoja);
      this.tbInfoComp.Controls.Add(this.txtPctTaxaServico);
      this.tbInfoComp.Controls.Add(this.label58);
      this.tbInfoComp.Controls.Add(this.lblFamilia);
      this.tbInfoComp.Controls.Add(this.btnIncluiFamilia);
      this.tbInfoComp.Controls.Add(this.btnLocalizaFamilia);
      this.tbInfoComp.Controls.Add(this.txtNrTerminal);
      this.tbInfoComp.Controls.Add(this.txtFamilia);
      this.tbInfoComp.Controls.Add(this.txtComissao);
      this.tbInfoComp.Controls.Add(this.label27);
      this.tbInfoComp.Controls.Add(this.label26);
      this.tbInfoComp.Controls.Add(this.label25);
      this.tbInfoComp.Location = new System.Drawing.Point(4, 40);
      this.tbInfoComp.Name = "tbInfoComp";
      this.tbInfoComp.Padding = new System.Windows.Forms.Padding(3);
      this.tbInfoComp.Size = new System.Drawing.Size(733, 491);
      this.tbInfoComp.TabIndex = 2;
      this.tbInfoComp.Text = "Informações Complementares";
      this.tbInfoComp.UseVisualStyleBackColor = true;
      // 
      // txtPontos
      // 
      this.txtPontos.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 230);
      this.txtPontos.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.txtPontos.AutoFormat = false;
      this.txtPontos.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.atNumeric;
      this.txtPontos.DestacaValorNegativo = false;
      this.txtPontos.Location = new System.Drawing.Point(107, 119);
      this.txtPontos.MaxLength = 9;
      this.txtPontos.Name = "txtPontos";
      this.txtPontos.SelectedColor = System.Drawing.SystemColors.Info;
      this.txtPontos.Size = new System.Drawing.Size(103, 20);
      this.txtPontos.TabIndex = 9;
      this.txtPontos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.txtPontos.UnSelectedColor = System.Drawing.SystemColors.Window;
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(6, 122);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(43, 13);
      this.label8.TabIndex = 8;
      this.label8.Text = "Pontos:";
      // 
      // grpInfoCompl
      // 
      this.grpInfoCompl.Controls.Add(this.chkUsaMidia);
      this.grpInfoCompl.Controls.Add(this.chkProdutoGeraAux);
      this.grpInfoCompl.Controls.Add(this.chkProdutoAux);
      this.grpInfoCompl.Controls.Add(this.chkUtilizaPda);
      this.grpInfoCompl.Location = new System.Drawing.Point(9, 154);
      this.grpInfoCompl.Name = "grpInfoCompl";
      this.grpInfoCompl.Size = new System.Drawing.Size(451, 105);
      this.grpInfoCompl.TabIndex = 23;
      this.grpInfoCompl.TabStop = false;
      this.grpInfoCompl.Text = "Opções";
      // 
      // chkUsaMidia
      // 
      this.chkUsaMidia.AutoSize = true;
      this.chkUsaMidia.Location = new System.Drawing.Point(214, 19);
      this.chkUsaMidia.Name = "chkUsaMidia";
      this.chkUsaMidia.Size = new System.Drawing.Size(102, 17);
      this.chkUsaMidia.TabIndex = 3;
      this.chkUsaMidia.Text = "Utilizar no Mídia";
      this.chkUsaMidia.UseVisualStyleBackColor = true;
      // 
      // chkProdutoGeraAux
      // 
      this.chkProdutoGeraAux.AutoSize = true;
      this.chkProdutoGeraAux.Location = new System.Drawing.Point(13, 19);
      this.chkProdutoGeraAux.Name = "chkProdutoGeraAux";
      this.chkProdutoGeraAux.Size = new System.Drawing.Size(160, 17);
      this.chkProdutoGeraAux.TabIndex = 0;
      this.chkProdutoGeraAux.Text = "Produto gera Itens Auxiliares";
      this.chkProdutoGeraAux.UseVisualStyleBackColor = true;
      this.chkProdutoGeraAux.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Default_KeyDown);
      // 
      // chkProdutoAux
      // 
      this.chkProdutoAux.AutoSize = true;
      this.chkProdutoAux.Location = new System.Drawing.Point(13, 42);
      this.chkProdutoAux.Name = "chkProdutoAux";
      this.chkProdutoAux.Size = new System.Drawing.Size(99, 17);
      this.chkProdutoAux.TabIndex = 1;
      this.chkProdutoAux.Text = "Produto Auxiliar";
      this.chkProdutoAux.UseVisualStyleBackColor = true;
      this.chkProdutoAux.CheckedChanged += new System.EventHandler(this.chkProdutoAux_CheckedChanged);
      this.chkProdutoAux.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Default_KeyDown);
      // 
      // chkUtilizaPda
      // 
      this.chkUtilizaPda.AutoSize = true;
      this.chkUtilizaPda.Location = new System.Drawing.Point(13, 65);
      this.chkUtilizaPda.Name = "chkUtilizaPda";
      this.chkUtilizaPda.Size = new System.Drawing.Size(97, 17);
      this.chkUtilizaPda.TabIndex = 2;
      this.chkUtilizaPda.Text = "Utilizar no PDA";
      this.chkUtilizaPda.UseVisualStyleBackColor = true;
      this.chkUtilizaPda.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Default_KeyDown);
      // 
      // grpFechamentoCego
      // 
      this.grpFechamentoCego.Controls.Add(this.pnlTipoFechamento);
      this.grpFechamentoCego.Controls.Add(this.grpTipoFechamento);
      this.grpFechamentoCego.Controls.Add(this.chkProdutoFechamento);
      this.grpFechamentoCego.Location = new System.Drawing.Point(9, 265);
      this.grpFechamentoCego.Name = "grpFechamentoCego";
      this.grpFechamentoCego.Size = new System.Drawing.Size(451, 105);
      this.grpFechamentoCego.TabIndex = 24;
      this.grpFechamentoCego.TabStop = false;
      this.grpFechamentoCego.Text = "Informa Fechamento Cego";
      // 
      // pnlTipoFechamento
      // 
      this.pnlTipoFechamento.Controls.Add(this.chkTipoFechamento);
      this.pnlTipoFechamento.Location = new System.Drawing.Point(10, 38);
      this.pnlTipoFechamento.Name = "pnlTipoFechamento";
      this.pnlTipoFechamento.Size = new System.Drawing.Size(51, 19);
      this.pnlTipoFechamento.TabIndex = 2;
      // 
      // chkTipoFechamento
      // 
      this.chkTipoFechamento.AutoSize = true;
      this.chkTipoFechamento.Location = new System.Drawing.Point(3, 3);
      this.chkTipoFechamento.Name = "chkTipoFechamento";
      this.chkTipoFechamento.Size = new System.Drawing.Size(47, 17);
      this.chkTipoFechamento.TabIndex = 0;
      this.chkTipoFechamento.Text = "Tipo";
      this.chkTipoFechamento.UseVisualStyleBackColor = true;
      this.chkTipoFechamento.CheckedChanged += new System.EventHandler(this.chkTipoFechamento_CheckedChanged);
      this.chkTipoFechamento.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Default_KeyDown);
      // 
      // grpTipoFechamento
      // 
      this.grpTipoFechamento.BackColor = System.Drawing.Color.Transparent;
      this.grpTipoFechamento.Controls.Add(this.lblDescrTipoFechamento);
      this.grpTipoFechamento.Controls.Add(this.btnTipoFechamento);
      this.grpTipoFechamento.Controls.Add(this.txtIDTipoFechamento);
      this.grpTipoFechamento.Location = new System.Drawing.Point(6, 42);
      this.grpTipoFechamento.Name = "grpTipoFechamento";
      this.grpTipoFechamento.Size = new System.Drawing.Size(438, 48);
      this.grpTipoFechamento.TabIndex = 1;
      this.grpTipoFechamento.TabStop = false;
      // 
      // lblDescrTipoFechamento
      // 
      this.lblDescrTipoFechamento.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lblDescrTipoFechamento.Location = new System.Drawing.Point(116, 19);
      this.lblDescrTipoFechamento.Name = "lblDescrTipoFechamento";
      this.lblDescrTipoFechamento.Size = new System.Drawing.Size(312, 21);
      this.lblDescrTipoFechamento.TabIndex = 2;
      this.lblDescrTipoFechamento.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnTipoFechamento
      // 
      this.btnTipoFechamento.Image = ((System.Drawing.Image)(resources.GetObject("btnTipoFechamento.Image")));
      this.btnTipoFechamento.Location = new System.Drawing.Point(86, 19);
      this.btnTipoFechamento.Name = "btnTipoFechamento";
      this.btnTipoFechamento.Size = new System.Drawing.Size(24, 22);
      this.btnTipoFechamento.TabIndex = 1;
      this.btnTipoFechamento.UseVisualStyleBackColor = true;
      this.btnTipoFechamento.Click += new System.EventHandler(this.btnTipoFechamento_Click);
      // 
      // txtIDTipoFechamento
      // 
      this.txtIDTipoFechamento.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 251);
      this.txtIDTipoFechamento.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.txtIDTipoFechamento.AutoFormat = false;
      this.txtIDTipoFechamento.AutoSelectNextControl = false;
      this.txtIDTipoFechamento.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.atNumeric;
      this.txtIDTipoFechamento.DestacaValorNegativo = false;
      this.txtIDTipoFechamento.Location = new System.Drawing.Point(7, 19);
      this.txtIDTipoFechamento.Name = "txtIDTipoFechamento";
      this.txtIDTipoFechamento.SelectedColor = System.Drawing.SystemColors.Info;
      this.txtIDTipoFechamento.Size = new System.Drawing.Size(73, 20);
      this.txtIDTipoFechamento.TabIndex = 0;
      this.txtIDTipoFechamento.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.txtIDTipoFechamento.UnSelectedColor = System.Drawing.SystemColors.Window;
      this.txtIDTipoFechamento.TextChanged += new System.EventHandler(this.txtIDTipoFechamento_TextChanged);
      this.txtIDTipoFechamento.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIDTipoFechamento_KeyDown);
      this.txtIDTipoFechamento.Leave += new System.EventHandler(this.txtIDTipoFechamento_Leave);
      // 
      // chkProdutoFechamento
      // 
      this.chkProdutoFechamento.AutoSize = true;
      this.chkProdutoFechamento.Location = new System.Drawing.Point(13, 19);
      this.chkProdutoFechamento.Name = "chkProdutoFechamento";
      this.chkProdutoFechamento.Size = new System.Drawing.Size(63, 17);
      this.chkProdutoFechamento.TabIndex = 0;
      this.chkProdutoFechamento.Text = "Produto";
      this.chkProdutoFechamento.UseVisualStyleBackColor = true;
      this.chkProdutoFechamento.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Default_KeyDown);
      // 
      // label69
      // 
      this.label69.AutoSize = true;
      this.label69.Location = new System.Drawing.Point(6, 96);
      this.label69.Name = "label69";
      this.label69.Size = new System.Drawing.Size(87, 13);
      this.label69.TabIndex = 6;
      this.label69.Text = "Cód. Referência:";
      // 
      // txtCodReferencia
      // 
      this.txtCodReferencia.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 260);
      this.txtCodReferencia.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.txtCodReferencia.DestacaValorNegativo = false;
      this.txtCodReferencia.Location = new System.Drawing.Point(107, 93);
      this.txtCodReferencia.MaxLength = 20;
      this.txtCodReferencia.Name = "txtCodReferencia";
      this.txtCodReferencia.SelectedColor = System.Drawing.SystemColors.Info;
      this.txtCodReferencia.Size = new System.Drawing.Size(103, 20);
      this.txtCodReferencia.TabIndex = 7;
      this.txtCodReferencia.UnSelectedColor = System.Drawing.SystemColors.Window;
      // 
      // lblLoja
      // 
      this.lblLoja.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lblLoja.Location = new System.Drawing.Point(425, 43);
      this.lblLoja.Name = "lblLoja";
      this.lblLoja.Size = new System.Drawing.Size(284, 20);
      this.lblLoja.TabIndex = 18;
      this.lblLoja.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnPesqCodLoja
      // 
      this.btnPesqCodLoja.Image = ((System.Drawing.Image)(resources.GetObject("btnPesqCodLoja.Image")));
      this.btnPesqCodLoja.Location = new System.Drawing.Point(372, 41);
      this.btnPesqCodLoja.Name = "btnPesqCodLoja";
      this.btnPesqCodLoja.Size = new System.Drawing.Size(24, 22);
      this.btnPesqCodLoja.TabIndex = 17;
      this.btnPesqCodLoja.UseVisualStyleBackColor = true;
      this.btnPesqCodLoja.Click += new System.EventHandler(this.btnPesqCodLoja_Click);
      // 
      // label59
      // 
      this.label59.AutoSize = true;
      this.label59.Location = new System.Drawing.Point(220, 45);
      this.label59.Name = "label59";
      this.label59.Size = new System.Drawing.Size(55, 13);
      this.label59.TabIndex = 15;
      this.label59.Text = "Cód. Loja:";
      // 
      // txtCodLoja
      // 
      this.txtCodLoja.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 268);
      this.txtCodLoja.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.txtCodLoja.AutoFormat = false;
      this.txtCodLoja.AutoSelectNextControl = false;
      this.txtCodLoja.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.atNumeric;
      this.txtCodLoja.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.txtCodLoja.DestacaValorNegativo = false;
      this.txtCodLoja.Location = new System.Drawing.Point(293, 42);
      this.txtCodLoja.Name = "txtCodLoja";
      this.txtCodLoja.SelectedColor = System.Drawing.SystemColors.Info;
      this.txtCodLoja.Size = new System.Drawing.Size(73, 20);
      this.txtCodLoja.TabIndex = 16;
      this.txtCodLoja.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.txtCodLoja.UnSelectedColor = System.Drawing.SystemColors.Window;
      this.txtCodLoja.TextChanged += new System.EventHandler(this.txtCodLoja_TextChanged);
      this.txtCodLoja.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodLoja_KeyDown);
      this.txtCodLoja.Leave += new System.EventHandler(this.txtCodLoja_Leave);
      // 
      // txtPctTaxaServico
      // 
      this.txtPctTaxaServico.AmountOfDecimals = 4;
      this.txtPctTaxaServico.AsDateTime = new System.DateTime(2021, 10, 19, 1, 19, 39, 271);
      this.txtPctTaxaServico.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            262144});
      this.InitializeComponentPart2();
      this.InitializeComponentPart3();
      this.InitializeComponentPart4();
      this.InitializeComponentPart5();
      this.InitializeComponentPart6();
    }
  }
}
