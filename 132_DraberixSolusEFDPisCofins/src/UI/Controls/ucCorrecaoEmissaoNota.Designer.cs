namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    partial class ucCorrecaoEmissaoNota
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCorrecaoEmissaoNota));
            this.gbItem = new System.Windows.Forms.GroupBox();
            this.btnItemPesquisa = new System.Windows.Forms.Button();
            this.ucBuscaTipoProduto = new ucBuscaComposta();
            this.ContainerBuscaItem = new System.Windows.Forms.Panel();
            this.lblItemVlrTotal = new System.Windows.Forms.Label();
            this.lblItemCodNota = new System.Windows.Forms.Label();
            this.lblItemFantasiaCliente = new System.Windows.Forms.Label();
            this.lblDescrDetalheFantasiaCliente = new System.Windows.Forms.Label();
            this.lblDescrDetalheCodNota = new System.Windows.Forms.Label();
            this.lblDescrDetalheVlrTotal = new System.Windows.Forms.Label();
            this.ucBuscaItemCFOP = new ucBuscaComposta();
            this.gbItemPIS = new System.Windows.Forms.GroupBox();
            this.ucBuscaCodTipoCredPIS = new ucBuscaComposta();
            this.ucBuscaCodNatBaseCredCredPIS = new ucBuscaComposta();
            this.ucBuscaItemNaturezaReceitaPIS = new ucBuscaComposta();
            this.ucBuscaItemCSTPIS = new ucBuscaComposta();
            this.gbItemCOFINS = new System.Windows.Forms.GroupBox();
            this.ucBuscaCodTipoCredCOFINS = new ucBuscaComposta();
            this.ucBuscaCodNatBaseCredCredCOFINS = new ucBuscaComposta();
            this.ucBuscaItemNaturezaReceitaCOFINS = new ucBuscaComposta();
            this.ucBuscaItemCSTCOFINS = new ucBuscaComposta();
            this.lblIDBuscaItem = new System.Windows.Forms.Label();
            this.txtItemID = new Draberix.Controls.talsatorTextBox(this.components);
            this.gbCapa = new System.Windows.Forms.GroupBox();
            this.btnCapaPesquisa = new System.Windows.Forms.Button();
            this.ucBuscaCodCliente = new ucBuscaComposta();
            this.ucBuscaCodFormulario = new ucBuscaComposta();
            this.containerBuscaCapa = new System.Windows.Forms.Panel();
            this.lblNotaVlrTotal = new System.Windows.Forms.Label();
            this.lblNotaCodNota = new System.Windows.Forms.Label();
            this.lblNotaFantasiaCliente = new System.Windows.Forms.Label();
            this.lblDescrCapaCodNota = new System.Windows.Forms.Label();
            this.lblDescrCapaFantasiaCliente = new System.Windows.Forms.Label();
            this.lblDescrCapaVlrTotal = new System.Windows.Forms.Label();
            this.lblIDBuscaCapa = new System.Windows.Forms.Label();
            this.txtNotaID = new Draberix.Controls.talsatorTextBox(this.components);
            this.btnConfirmarAlteracoes = new System.Windows.Forms.Button();
            this.flpCorrecaoEmissaoNotas = new System.Windows.Forms.FlowLayoutPanel();
            this.gbItem.SuspendLayout();
            this.ContainerBuscaItem.SuspendLayout();
            this.gbItemPIS.SuspendLayout();
            this.gbItemCOFINS.SuspendLayout();
            this.gbCapa.SuspendLayout();
            this.containerBuscaCapa.SuspendLayout();
            this.flpCorrecaoEmissaoNotas.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbItem
            // 
            this.gbItem.Controls.Add(this.btnItemPesquisa);
            this.gbItem.Controls.Add(this.ucBuscaTipoProduto);
            this.gbItem.Controls.Add(this.ContainerBuscaItem);
            this.gbItem.Controls.Add(this.ucBuscaItemCFOP);
            this.gbItem.Controls.Add(this.gbItemPIS);
            this.gbItem.Controls.Add(this.gbItemCOFINS);
            this.gbItem.Controls.Add(this.lblIDBuscaItem);
            this.gbItem.Controls.Add(this.txtItemID);
            this.gbItem.Location = new System.Drawing.Point(3, 3);
            this.gbItem.Name = "gbItem";
            this.gbItem.Size = new System.Drawing.Size(673, 330);
            this.gbItem.TabIndex = 1;
            this.gbItem.TabStop = false;
            this.gbItem.Text = "Item";
            // 
            // btnItemPesquisa
            // 
            this.btnItemPesquisa.Location = new System.Drawing.Point(87, 29);
            this.btnItemPesquisa.Name = "btnItemPesquisa";
            this.btnItemPesquisa.Size = new System.Drawing.Size(70, 23);
            this.btnItemPesquisa.TabIndex = 2;
            this.btnItemPesquisa.Text = "&Pesquisar";
            this.btnItemPesquisa.UseVisualStyleBackColor = true;
            this.btnItemPesquisa.Click += new System.EventHandler(this.btnItemPesquisa_Click);
            // 
            // ucBuscaTipoProduto
            // 
            this.ucBuscaTipoProduto.AdvancedFilter = "";
            this.ucBuscaTipoProduto.Arg = "";
            this.ucBuscaTipoProduto.Aux = "";
            this.ucBuscaTipoProduto.AuxField = null;
            this.ucBuscaTipoProduto.AuxHeight = 20;
            this.ucBuscaTipoProduto.AuxWidth = 41;
            this.ucBuscaTipoProduto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaTipoProduto.CommonFilter = null;
            this.ucBuscaTipoProduto.Connection = null;
            this.ucBuscaTipoProduto.Description = "";
            this.ucBuscaTipoProduto.DescriptionField = "DESCRICAO";
            this.ucBuscaTipoProduto.DescriptionHeight = 20;
            this.ucBuscaTipoProduto.DescriptionWidth = 206;
            this.ucBuscaTipoProduto.lblControl = "Tipo do Produto:";
            this.ucBuscaTipoProduto.Location = new System.Drawing.Point(341, 63);
            this.ucBuscaTipoProduto.Name = "ucBuscaTipoProduto";
            this.ucBuscaTipoProduto.NotFoundMessage = "Tipo do produto não encontrado!";
            this.ucBuscaTipoProduto.PressTab = 2;
            this.ucBuscaTipoProduto.Query = "SELECT CODTIPOPRODUTO, \r\nDESCRICAO, \r\nVENDE FROM CDTIPOPRODUTO\r\nWHERE CODTIPOPRODUTO = {0}";
            this.ucBuscaTipoProduto.SearchField = "CODTIPOPRODUTO";
            this.ucBuscaTipoProduto.SearchHeight = 20;
            this.ucBuscaTipoProduto.SearchOnLeave = false;
            this.ucBuscaTipoProduto.SearchWidth = 66;
            this.ucBuscaTipoProduto.ShowAux = false;
            this.ucBuscaTipoProduto.Size = new System.Drawing.Size(322, 48);
            this.ucBuscaTipoProduto.TabIndex = 5;
            // 
            // ContainerBuscaItem
            // 
            this.ContainerBuscaItem.Controls.Add(this.lblItemVlrTotal);
            this.ContainerBuscaItem.Controls.Add(this.lblItemCodNota);
            this.ContainerBuscaItem.Controls.Add(this.lblItemFantasiaCliente);
            this.ContainerBuscaItem.Controls.Add(this.lblDescrDetalheFantasiaCliente);
            this.ContainerBuscaItem.Controls.Add(this.lblDescrDetalheCodNota);
            this.ContainerBuscaItem.Controls.Add(this.lblDescrDetalheVlrTotal);
            this.ContainerBuscaItem.Location = new System.Drawing.Point(163, 8);
            this.ContainerBuscaItem.Name = "ContainerBuscaItem";
            this.ContainerBuscaItem.Size = new System.Drawing.Size(430, 49);
            this.ContainerBuscaItem.TabIndex = 3;
            // 
            // lblItemVlrTotal
            // 
            this.lblItemVlrTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblItemVlrTotal.Location = new System.Drawing.Point(335, 27);
            this.lblItemVlrTotal.Name = "lblItemVlrTotal";
            this.lblItemVlrTotal.Size = new System.Drawing.Size(66, 19);
            this.lblItemVlrTotal.TabIndex = 5;
            // 
            // lblItemCodNota
            // 
            this.lblItemCodNota.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblItemCodNota.Location = new System.Drawing.Point(263, 28);
            this.lblItemCodNota.Name = "lblItemCodNota";
            this.lblItemCodNota.Size = new System.Drawing.Size(66, 19);
            this.lblItemCodNota.TabIndex = 3;
            // 
            // lblItemFantasiaCliente
            // 
            this.lblItemFantasiaCliente.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblItemFantasiaCliente.Location = new System.Drawing.Point(1, 28);
            this.lblItemFantasiaCliente.Name = "lblItemFantasiaCliente";
            this.lblItemFantasiaCliente.Size = new System.Drawing.Size(256, 19);
            this.lblItemFantasiaCliente.TabIndex = 1;
            // 
            // lblDescrDetalheFantasiaCliente
            // 
            this.lblDescrDetalheFantasiaCliente.AutoSize = true;
            this.lblDescrDetalheFantasiaCliente.Location = new System.Drawing.Point(-2, 11);
            this.lblDescrDetalheFantasiaCliente.Name = "lblDescrDetalheFantasiaCliente";
            this.lblDescrDetalheFantasiaCliente.Size = new System.Drawing.Size(100, 13);
            this.lblDescrDetalheFantasiaCliente.TabIndex = 0;
            this.lblDescrDetalheFantasiaCliente.Text = "Fantasia do Cliente:";
            // 
            // lblDescrDetalheCodNota
            // 
            this.lblDescrDetalheCodNota.AutoSize = true;
            this.lblDescrDetalheCodNota.Location = new System.Drawing.Point(260, 11);
            this.lblDescrDetalheCodNota.Name = "lblDescrDetalheCodNota";
            this.lblDescrDetalheCodNota.Size = new System.Drawing.Size(58, 13);
            this.lblDescrDetalheCodNota.TabIndex = 2;
            this.lblDescrDetalheCodNota.Text = "Cod. Nota:";
            // 
            // lblDescrDetalheVlrTotal
            // 
            this.lblDescrDetalheVlrTotal.AutoSize = true;
            this.lblDescrDetalheVlrTotal.Location = new System.Drawing.Point(332, 11);
            this.lblDescrDetalheVlrTotal.Name = "lblDescrDetalheVlrTotal";
            this.lblDescrDetalheVlrTotal.Size = new System.Drawing.Size(61, 13);
            this.lblDescrDetalheVlrTotal.TabIndex = 4;
            this.lblDescrDetalheVlrTotal.Text = "Valor Total:";
            // 
            // ucBuscaItemCFOP
            // 
            this.ucBuscaItemCFOP.AdvancedFilter = "";
            this.ucBuscaItemCFOP.Arg = "";
            this.ucBuscaItemCFOP.Aux = "";
            this.ucBuscaItemCFOP.AuxField = null;
            this.ucBuscaItemCFOP.AuxHeight = 20;
            this.ucBuscaItemCFOP.AuxWidth = 41;
            this.ucBuscaItemCFOP.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaItemCFOP.CommonFilter = null;
            this.ucBuscaItemCFOP.Connection = null;
            this.ucBuscaItemCFOP.Description = "";
            this.ucBuscaItemCFOP.DescriptionField = "NATUREZA";
            this.ucBuscaItemCFOP.DescriptionHeight = 20;
            this.ucBuscaItemCFOP.DescriptionWidth = 196;
            this.ucBuscaItemCFOP.lblControl = "Código CFOP:";
            this.ucBuscaItemCFOP.Location = new System.Drawing.Point(14, 63);
            this.ucBuscaItemCFOP.Name = "ucBuscaItemCFOP";
            this.ucBuscaItemCFOP.NotFoundMessage = "Código CFOP não encontrado!";
            this.ucBuscaItemCFOP.PressTab = 2;
            this.ucBuscaItemCFOP.Query = "SELECT * FROM CDCFOP WHERE CODCFOP = {0} ";
            this.ucBuscaItemCFOP.SearchField = "CODCFOP";
            this.ucBuscaItemCFOP.SearchHeight = 20;
            this.ucBuscaItemCFOP.SearchOnLeave = false;
            this.ucBuscaItemCFOP.SearchWidth = 66;
            this.ucBuscaItemCFOP.ShowAux = false;
            this.ucBuscaItemCFOP.Size = new System.Drawing.Size(314, 48);
            this.ucBuscaItemCFOP.TabIndex = 4;
            this.ucBuscaItemCFOP.onSearchEnd += new onAfter(this.ucBuscaItemCFOP_onSearchEnd);
            // 
            // gbItemPIS
            // 
            this.gbItemPIS.Controls.Add(this.ucBuscaCodTipoCredPIS);
            this.gbItemPIS.Controls.Add(this.ucBuscaCodNatBaseCredCredPIS);
            this.gbItemPIS.Controls.Add(this.ucBuscaItemNaturezaReceitaPIS);
            this.gbItemPIS.Controls.Add(this.ucBuscaItemCSTPIS);
            this.gbItemPIS.Location = new System.Drawing.Point(6, 111);
            this.gbItemPIS.Name = "gbItemPIS";
            this.gbItemPIS.Size = new System.Drawing.Size(316, 194);
            this.gbItemPIS.TabIndex = 6;
            this.gbItemPIS.TabStop = false;
            this.gbItemPIS.Text = "PIS";
            // 
            // ucBuscaCodTipoCredPIS
            // 
            this.ucBuscaCodTipoCredPIS.AdvancedFilter = "";
            this.ucBuscaCodTipoCredPIS.Arg = "";
            this.ucBuscaCodTipoCredPIS.Aux = "";
            this.ucBuscaCodTipoCredPIS.AuxField = "COD_TIPO_CREDITO_PIS_COFINS";
            this.ucBuscaCodTipoCredPIS.AuxHeight = 20;
            this.ucBuscaCodTipoCredPIS.AuxWidth = 41;
            this.ucBuscaCodTipoCredPIS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaCodTipoCredPIS.CommonFilter = null;
            this.ucBuscaCodTipoCredPIS.Connection = null;
            this.ucBuscaCodTipoCredPIS.Description = "";
            this.ucBuscaCodTipoCredPIS.DescriptionField = "DESCRICAO";
            this.ucBuscaCodTipoCredPIS.DescriptionHeight = 20;
            this.ucBuscaCodTipoCredPIS.DescriptionWidth = 140;
            this.ucBuscaCodTipoCredPIS.lblControl = "Código do tipo de Crédito:";
            this.ucBuscaCodTipoCredPIS.Location = new System.Drawing.Point(10, 145);
            this.ucBuscaCodTipoCredPIS.Name = "ucBuscaCodTipoCredPIS";
            this.ucBuscaCodTipoCredPIS.NotFoundMessage = "Código do tipo de crédito não encontrado!";
            this.ucBuscaCodTipoCredPIS.PressTab = 2;
            this.ucBuscaCodTipoCredPIS.Query = "SELECT ID_TIPO_CREDITO_PIS_COFINS, \r\nCOD_TIPO_CREDITO_PIS_COFINS, \r\nDESCRICAO FROM FIS_TIPO_CREDITO_PIS_COFINS\r\nWHERE ID_TIPO_CREDITO_PIS_COFINS = {0}\r\n";
            this.ucBuscaCodTipoCredPIS.SearchField = "ID_TIPO_CREDITO_PIS_COFINS";
            this.ucBuscaCodTipoCredPIS.SearchHeight = 20;
            this.ucBuscaCodTipoCredPIS.SearchOnLeave = false;
            this.ucBuscaCodTipoCredPIS.SearchWidth = 66;
            this.ucBuscaCodTipoCredPIS.Size = new System.Drawing.Size(300, 44);
            this.ucBuscaCodTipoCredPIS.TabIndex = 3;
            // 
            // ucBuscaCodNatBaseCredCredPIS
            // 
            this.ucBuscaCodNatBaseCredCredPIS.AdvancedFilter = "";
            this.ucBuscaCodNatBaseCredCredPIS.Arg = "";
            this.ucBuscaCodNatBaseCredCredPIS.Aux = "";
            this.ucBuscaCodNatBaseCredCredPIS.AuxField = "COD_BASE_CALCULO_CREDITO_PIS_COFINS";
            this.ucBuscaCodNatBaseCredCredPIS.AuxHeight = 20;
            this.ucBuscaCodNatBaseCredCredPIS.AuxWidth = 41;
            this.ucBuscaCodNatBaseCredCredPIS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaCodNatBaseCredCredPIS.CommonFilter = null;
            this.ucBuscaCodNatBaseCredCredPIS.Connection = null;
            this.ucBuscaCodNatBaseCredCredPIS.Description = "";
            this.ucBuscaCodNatBaseCredCredPIS.DescriptionField = "DESCRICAO";
            this.ucBuscaCodNatBaseCredCredPIS.DescriptionHeight = 20;
            this.ucBuscaCodNatBaseCredCredPIS.DescriptionWidth = 140;
            this.ucBuscaCodNatBaseCredCredPIS.lblControl = "Código da Natureza da Base de Cálculo de Crédito:";
            this.ucBuscaCodNatBaseCredCredPIS.Location = new System.Drawing.Point(10, 102);
            this.ucBuscaCodNatBaseCredCredPIS.Name = "ucBuscaCodNatBaseCredCredPIS";
            this.ucBuscaCodNatBaseCredCredPIS.NotFoundMessage = "Código da natureza da base de cálculo de crédito não encontrado!";
            this.ucBuscaCodNatBaseCredCredPIS.PressTab = 2;
            this.ucBuscaCodNatBaseCredCredPIS.Query = "SELECT ID_BASE_CALCULO_CREDITO_PIS_COFINS, \r\nCOD_BASE_CALCULO_CREDITO_PIS_COFINS, \r\nDESCRICAO FROM FIS_BASE_CALCULO_CREDITO_PIS_COFINS\r\nWHERE ID_BASE_CALCULO_CREDITO_PIS_COFINS = {0}\r\n";
            this.ucBuscaCodNatBaseCredCredPIS.SearchField = "ID_BASE_CALCULO_CREDITO_PIS_COFINS";
            this.ucBuscaCodNatBaseCredCredPIS.SearchHeight = 20;
            this.ucBuscaCodNatBaseCredCredPIS.SearchOnLeave = false;
            this.ucBuscaCodNatBaseCredCredPIS.SearchWidth = 66;
            this.ucBuscaCodNatBaseCredCredPIS.Size = new System.Drawing.Size(300, 44);
            this.ucBuscaCodNatBaseCredCredPIS.TabIndex = 2;
            // 
            // ucBuscaItemNaturezaReceitaPIS
            // 
            this.ucBuscaItemNaturezaReceitaPIS.AdvancedFilter = "";
            this.ucBuscaItemNaturezaReceitaPIS.Arg = "";
            this.ucBuscaItemNaturezaReceitaPIS.Aux = "";
            this.ucBuscaItemNaturezaReceitaPIS.AuxField = "cod_fis_natureza_receita_pis_cofins";
            this.ucBuscaItemNaturezaReceitaPIS.AuxHeight = 20;
            this.ucBuscaItemNaturezaReceitaPIS.AuxWidth = 41;
            this.ucBuscaItemNaturezaReceitaPIS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaItemNaturezaReceitaPIS.CommonFilter = null;
            this.ucBuscaItemNaturezaReceitaPIS.Connection = null;
            this.ucBuscaItemNaturezaReceitaPIS.Description = "";
            this.ucBuscaItemNaturezaReceitaPIS.DescriptionField = "descricao";
            this.ucBuscaItemNaturezaReceitaPIS.DescriptionHeight = 20;
            this.ucBuscaItemNaturezaReceitaPIS.DescriptionWidth = 140;
            this.ucBuscaItemNaturezaReceitaPIS.lblControl = "Natureza da Receita:";
            this.ucBuscaItemNaturezaReceitaPIS.Location = new System.Drawing.Point(10, 59);
            this.ucBuscaItemNaturezaReceitaPIS.Name = "ucBuscaItemNaturezaReceitaPIS";
            this.ucBuscaItemNaturezaReceitaPIS.NotFoundMessage = "Natureza da receita não encontrada!";
            this.ucBuscaItemNaturezaReceitaPIS.PressTab = 2;
            this.ucBuscaItemNaturezaReceitaPIS.Query = resources.GetString("ucBuscaItemNaturezaReceitaPIS.Query");
            this.ucBuscaItemNaturezaReceitaPIS.SearchField = "id_fis_natureza_receita_pis_cofins";
            this.ucBuscaItemNaturezaReceitaPIS.SearchHeight = 20;
            this.ucBuscaItemNaturezaReceitaPIS.SearchOnLeave = false;
            this.ucBuscaItemNaturezaReceitaPIS.SearchWidth = 66;
            this.ucBuscaItemNaturezaReceitaPIS.Size = new System.Drawing.Size(300, 42);
            this.ucBuscaItemNaturezaReceitaPIS.TabIndex = 1;
            this.ucBuscaItemNaturezaReceitaPIS.onBeforeAdvancedSearch += new onBefore(this.AssociaFiltroNaturezaCSTPIS);
            // 
            // ucBuscaItemCSTPIS
            // 
            this.ucBuscaItemCSTPIS.AdvancedFilter = null;
            this.ucBuscaItemCSTPIS.Arg = "";
            this.ucBuscaItemCSTPIS.Aux = "";
            this.ucBuscaItemCSTPIS.AuxField = "cod_cst_pis";
            this.ucBuscaItemCSTPIS.AuxHeight = 20;
            this.ucBuscaItemCSTPIS.AuxWidth = 41;
            this.ucBuscaItemCSTPIS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaItemCSTPIS.CommonFilter = null;
            this.ucBuscaItemCSTPIS.Connection = null;
            this.ucBuscaItemCSTPIS.Description = "";
            this.ucBuscaItemCSTPIS.DescriptionField = "descricao";
            this.ucBuscaItemCSTPIS.DescriptionHeight = 20;
            this.ucBuscaItemCSTPIS.DescriptionWidth = 140;
            this.ucBuscaItemCSTPIS.lblControl = "CST:";
            this.ucBuscaItemCSTPIS.Location = new System.Drawing.Point(10, 17);
            this.ucBuscaItemCSTPIS.Name = "ucBuscaItemCSTPIS";
            this.ucBuscaItemCSTPIS.NotFoundMessage = "CST de PIS não encontrado!";
            this.ucBuscaItemCSTPIS.PressTab = 2;
            this.ucBuscaItemCSTPIS.Query = "select * from fis_cst_pis \r\nwhere id_fis_cst_pis = {0}";
            this.ucBuscaItemCSTPIS.SearchField = "id_fis_cst_pis";
            this.ucBuscaItemCSTPIS.SearchHeight = 20;
            this.ucBuscaItemCSTPIS.SearchOnLeave = false;
            this.ucBuscaItemCSTPIS.SearchWidth = 66;
            this.ucBuscaItemCSTPIS.Size = new System.Drawing.Size(300, 47);
            this.ucBuscaItemCSTPIS.TabIndex = 0;
            this.ucBuscaItemCSTPIS.onSearchEnd += new onAfter(this.HabilitaNatReceitaPIS);
            // 
            // gbItemCOFINS
            // 
            this.gbItemCOFINS.Controls.Add(this.ucBuscaCodTipoCredCOFINS);
            this.gbItemCOFINS.Controls.Add(this.ucBuscaCodNatBaseCredCredCOFINS);
            this.gbItemCOFINS.Controls.Add(this.ucBuscaItemNaturezaReceitaCOFINS);
            this.gbItemCOFINS.Controls.Add(this.ucBuscaItemCSTCOFINS);
            this.gbItemCOFINS.Location = new System.Drawing.Point(331, 111);
            this.gbItemCOFINS.Name = "gbItemCOFINS";
            this.gbItemCOFINS.Size = new System.Drawing.Size(336, 194);
            this.gbItemCOFINS.TabIndex = 7;
            this.gbItemCOFINS.TabStop = false;
            this.gbItemCOFINS.Text = "COFINS";
            // 
            // ucBuscaCodTipoCredCOFINS
            // 
            this.ucBuscaCodTipoCredCOFINS.AdvancedFilter = "";
            this.ucBuscaCodTipoCredCOFINS.Arg = "";
            this.ucBuscaCodTipoCredCOFINS.Aux = "";
            this.ucBuscaCodTipoCredCOFINS.AuxField = "COD_TIPO_CREDITO_PIS_COFINS";
            this.ucBuscaCodTipoCredCOFINS.AuxHeight = 20;
            this.ucBuscaCodTipoCredCOFINS.AuxWidth = 41;
            this.ucBuscaCodTipoCredCOFINS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaCodTipoCredCOFINS.CommonFilter = null;
            this.ucBuscaCodTipoCredCOFINS.Connection = null;
            this.ucBuscaCodTipoCredCOFINS.Description = "";
            this.ucBuscaCodTipoCredCOFINS.DescriptionField = "DESCRICAO";
            this.ucBuscaCodTipoCredCOFINS.DescriptionHeight = 20;
            this.ucBuscaCodTipoCredCOFINS.DescriptionWidth = 160;
            this.ucBuscaCodTipoCredCOFINS.lblControl = "Código do tipo de Crédito:";
            this.ucBuscaCodTipoCredCOFINS.Location = new System.Drawing.Point(8, 145);
            this.ucBuscaCodTipoCredCOFINS.Name = "ucBuscaCodTipoCredCOFINS";
            this.ucBuscaCodTipoCredCOFINS.NotFoundMessage = "Código do tipo de crédito não encontrado!";
            this.ucBuscaCodTipoCredCOFINS.PressTab = 2;
            this.ucBuscaCodTipoCredCOFINS.Query = "SELECT ID_TIPO_CREDITO_PIS_COFINS, \r\nCOD_TIPO_CREDITO_PIS_COFINS, \r\nDESCRICAO FROM FIS_TIPO_CREDITO_PIS_COFINS\r\nWHERE ID_TIPO_CREDITO_PIS_COFINS = {0}\r\n";
            this.ucBuscaCodTipoCredCOFINS.SearchField = "ID_TIPO_CREDITO_PIS_COFINS";
            this.ucBuscaCodTipoCredCOFINS.SearchHeight = 20;
            this.ucBuscaCodTipoCredCOFINS.SearchOnLeave = false;
            this.ucBuscaCodTipoCredCOFINS.SearchWidth = 66;
            this.ucBuscaCodTipoCredCOFINS.Size = new System.Drawing.Size(322, 44);
            this.ucBuscaCodTipoCredCOFINS.TabIndex = 3;
            // 
            // ucBuscaCodNatBaseCredCredCOFINS
            // 
            this.ucBuscaCodNatBaseCredCredCOFINS.AdvancedFilter = "";
            this.ucBuscaCodNatBaseCredCredCOFINS.Arg = "";
            this.ucBuscaCodNatBaseCredCredCOFINS.Aux = "";
            this.ucBuscaCodNatBaseCredCredCOFINS.AuxField = "COD_BASE_CALCULO_CREDITO_PIS_COFINS";
            this.ucBuscaCodNatBaseCredCredCOFINS.AuxHeight = 20;
            this.ucBuscaCodNatBaseCredCredCOFINS.AuxWidth = 41;
            this.ucBuscaCodNatBaseCredCredCOFINS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaCodNatBaseCredCredCOFINS.CommonFilter = null;
            this.ucBuscaCodNatBaseCredCredCOFINS.Connection = null;
            this.ucBuscaCodNatBaseCredCredCOFINS.Description = "";
            this.ucBuscaCodNatBaseCredCredCOFINS.DescriptionField = "DESCRICAO";
            this.ucBuscaCodNatBaseCredCredCOFINS.DescriptionHeight = 20;
            this.ucBuscaCodNatBaseCredCredCOFINS.DescriptionWidth = 160;
            this.ucBuscaCodNatBaseCredCredCOFINS.lblControl = "Código da Natureza da Base de Cálculo de Crédito:";
            this.ucBuscaCodNatBaseCredCredCOFINS.Location = new System.Drawing.Point(8, 102);
            this.ucBuscaCodNatBaseCredCredCOFINS.Name = "ucBuscaCodNatBaseCredCredCOFINS";
            this.ucBuscaCodNatBaseCredCredCOFINS.NotFoundMessage = "Código da natureza da base de cálculo de crédito não encontrado!";
            this.ucBuscaCodNatBaseCredCredCOFINS.PressTab = 2;
            this.ucBuscaCodNatBaseCredCredCOFINS.Query = "SELECT ID_BASE_CALCULO_CREDITO_PIS_COFINS, \r\nCOD_BASE_CALCULO_CREDITO_PIS_COFINS, \r\nDESCRICAO FROM FIS_BASE_CALCULO_CREDITO_PIS_COFINS\r\nWHERE ID_BASE_CALCULO_CREDITO_PIS_COFINS = {0}\r\n";
            this.ucBuscaCodNatBaseCredCredCOFINS.SearchField = "ID_BASE_CALCULO_CREDITO_PIS_COFINS";
            this.ucBuscaCodNatBaseCredCredCOFINS.SearchHeight = 20;
            this.ucBuscaCodNatBaseCredCredCOFINS.SearchOnLeave = false;
            this.ucBuscaCodNatBaseCredCredCOFINS.SearchWidth = 66;
            this.ucBuscaCodNatBaseCredCredCOFINS.Size = new System.Drawing.Size(322, 44);
            this.ucBuscaCodNatBaseCredCredCOFINS.TabIndex = 2;
            // 
            // ucBuscaItemNaturezaReceitaCOFINS
            // 
            this.ucBuscaItemNaturezaReceitaCOFINS.AdvancedFilter = "";
            this.ucBuscaItemNaturezaReceitaCOFINS.Arg = "";
            this.ucBuscaItemNaturezaReceitaCOFINS.Aux = "";
            this.ucBuscaItemNaturezaReceitaCOFINS.AuxField = "cod_fis_natureza_receita_pis_cofins";
            this.ucBuscaItemNaturezaReceitaCOFINS.AuxHeight = 20;
            this.ucBuscaItemNaturezaReceitaCOFINS.AuxWidth = 41;
            this.ucBuscaItemNaturezaReceitaCOFINS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaItemNaturezaReceitaCOFINS.CommonFilter = null;
            this.ucBuscaItemNaturezaReceitaCOFINS.Connection = null;
            this.ucBuscaItemNaturezaReceitaCOFINS.Description = "";
            this.ucBuscaItemNaturezaReceitaCOFINS.DescriptionField = "descricao";
            this.ucBuscaItemNaturezaReceitaCOFINS.DescriptionHeight = 20;
            this.ucBuscaItemNaturezaReceitaCOFINS.DescriptionWidth = 160;
            this.ucBuscaItemNaturezaReceitaCOFINS.lblControl = "Natureza da Receita:";
            this.ucBuscaItemNaturezaReceitaCOFINS.Location = new System.Drawing.Point(8, 59);
            this.ucBuscaItemNaturezaReceitaCOFINS.Name = "ucBuscaItemNaturezaReceitaCOFINS";
            this.ucBuscaItemNaturezaReceitaCOFINS.NotFoundMessage = "Natureza da receita não encontrada!";
            this.ucBuscaItemNaturezaReceitaCOFINS.PressTab = 2;
            this.ucBuscaItemNaturezaReceitaCOFINS.Query = resources.GetString("ucBuscaItemNaturezaReceitaCOFINS.Query");
            this.ucBuscaItemNaturezaReceitaCOFINS.SearchField = "id_fis_natureza_receita_pis_cofins";
            this.ucBuscaItemNaturezaReceitaCOFINS.SearchHeight = 20;
            this.ucBuscaItemNaturezaReceitaCOFINS.SearchOnLeave = false;
            this.ucBuscaItemNaturezaReceitaCOFINS.SearchWidth = 66;
            this.ucBuscaItemNaturezaReceitaCOFINS.Size = new System.Drawing.Size(322, 42);
            this.ucBuscaItemNaturezaReceitaCOFINS.TabIndex = 1;
            this.ucBuscaItemNaturezaReceitaCOFINS.onBeforeAdvancedSearch += new onBefore(this.AssociaFiltroNaturezaCSTCOFINS);
            // 
            // ucBuscaItemCSTCOFINS
            // 
            this.ucBuscaItemCSTCOFINS.AdvancedFilter = null;
            this.ucBuscaItemCSTCOFINS.Arg = "";
            this.ucBuscaItemCSTCOFINS.Aux = "";
            this.ucBuscaItemCSTCOFINS.AuxField = "cod_cst_cofins";
            this.ucBuscaItemCSTCOFINS.AuxHeight = 20;
            this.ucBuscaItemCSTCOFINS.AuxWidth = 41;
            this.ucBuscaItemCSTCOFINS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaItemCSTCOFINS.CommonFilter = null;
            this.ucBuscaItemCSTCOFINS.Connection = null;
            this.ucBuscaItemCSTCOFINS.Description = "";
            this.ucBuscaItemCSTCOFINS.DescriptionField = "descricao";
            this.ucBuscaItemCSTCOFINS.DescriptionHeight = 20;
            this.ucBuscaItemCSTCOFINS.DescriptionWidth = 160;
            this.ucBuscaItemCSTCOFINS.lblControl = "CST:";
            this.ucBuscaItemCSTCOFINS.Location = new System.Drawing.Point(8, 17);
            this.ucBuscaItemCSTCOFINS.Name = "ucBuscaItemCSTCOFINS";
            this.ucBuscaItemCSTCOFINS.NotFoundMessage = "CST de COFINS não encontrado!";
            this.ucBuscaItemCSTCOFINS.PressTab = 2;
            this.ucBuscaItemCSTCOFINS.Query = "select * from fis_cst_cofins \r\nwhere id_fis_cst_cofins = {0}\r\n";
            this.ucBuscaItemCSTCOFINS.SearchField = "id_fis_cst_cofins";
            this.ucBuscaItemCSTCOFINS.SearchHeight = 20;
            this.ucBuscaItemCSTCOFINS.SearchOnLeave = false;
            this.ucBuscaItemCSTCOFINS.SearchWidth = 66;
            this.ucBuscaItemCSTCOFINS.Size = new System.Drawing.Size(314, 47);
            this.ucBuscaItemCSTCOFINS.TabIndex = 0;
            this.ucBuscaItemCSTCOFINS.onSearchEnd += new onAfter(this.HabilitaNatReceitaCOFINS);
            // 
            // lblIDBuscaItem
            // 
            this.lblIDBuscaItem.AutoSize = true;
            this.lblIDBuscaItem.Location = new System.Drawing.Point(13, 16);
            this.lblIDBuscaItem.Name = "lblIDBuscaItem";
            this.lblIDBuscaItem.Size = new System.Drawing.Size(21, 13);
            this.lblIDBuscaItem.TabIndex = 0;
            this.lblIDBuscaItem.Text = "ID:";
            // 
            // txtItemID
            // 
            this.txtItemID.AsDateTime = new System.DateTime(2012, 1, 5, 8, 24, 35, 35);
            this.txtItemID.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtItemID.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.Integer;
            this.txtItemID.DestacaValorNegativo = false;
            this.txtItemID.Location = new System.Drawing.Point(16, 32);
            this.txtItemID.MaxLength = 12;
            this.txtItemID.Name = "txtItemID";
            this.txtItemID.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtItemID.Size = new System.Drawing.Size(66, 20);
            this.txtItemID.TabIndex = 1;
            this.txtItemID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItemID.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtItemID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtItemID_KeyDown);
            this.txtItemID.Leave += new System.EventHandler(this.txtItemID_Leave);
            // 
            // gbCapa
            // 
            this.gbCapa.Controls.Add(this.btnCapaPesquisa);
            this.gbCapa.Controls.Add(this.ucBuscaCodCliente);
            this.gbCapa.Controls.Add(this.ucBuscaCodFormulario);
            this.gbCapa.Controls.Add(this.containerBuscaCapa);
            this.gbCapa.Controls.Add(this.lblIDBuscaCapa);
            this.gbCapa.Controls.Add(this.txtNotaID);
            this.gbCapa.Enabled = false;
            this.gbCapa.Location = new System.Drawing.Point(3, 368);
            this.gbCapa.Name = "gbCapa";
            this.gbCapa.Size = new System.Drawing.Size(673, 10);
            this.gbCapa.TabIndex = 2;
            this.gbCapa.TabStop = false;
            this.gbCapa.Text = "Capa";
            this.gbCapa.Visible = false;
            // 
            // btnCapaPesquisa
            // 
            this.btnCapaPesquisa.Location = new System.Drawing.Point(86, 29);
            this.btnCapaPesquisa.Name = "btnCapaPesquisa";
            this.btnCapaPesquisa.Size = new System.Drawing.Size(70, 23);
            this.btnCapaPesquisa.TabIndex = 1;
            this.btnCapaPesquisa.Text = "&Pesquisar";
            this.btnCapaPesquisa.UseVisualStyleBackColor = true;
            this.btnCapaPesquisa.Click += new System.EventHandler(this.btnCapaPesquisa_Click);
            // 
            // ucBuscaCodCliente
            // 
            this.ucBuscaCodCliente.AdvancedFilter = "";
            this.ucBuscaCodCliente.Arg = "";
            this.ucBuscaCodCliente.Aux = "";
            this.ucBuscaCodCliente.AuxField = null;
            this.ucBuscaCodCliente.AuxHeight = 20;
            this.ucBuscaCodCliente.AuxWidth = 41;
            this.ucBuscaCodCliente.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaCodCliente.CommonFilter = null;
            this.ucBuscaCodCliente.Connection = null;
            this.ucBuscaCodCliente.Description = "";
            this.ucBuscaCodCliente.DescriptionField = "FANTASIA";
            this.ucBuscaCodCliente.DescriptionHeight = 20;
            this.ucBuscaCodCliente.DescriptionWidth = 206;
            this.ucBuscaCodCliente.lblControl = "Código do Cliente:";
            this.ucBuscaCodCliente.Location = new System.Drawing.Point(334, 53);
            this.ucBuscaCodCliente.Name = "ucBuscaCodCliente";
            this.ucBuscaCodCliente.NotFoundMessage = "Código do cliente não encontrado!";
            this.ucBuscaCodCliente.PressTab = 2;
            this.ucBuscaCodCliente.Query = "SELECT * FROM CDCLIENTES \r\nWHERE CODCLI = {0} ";
            this.ucBuscaCodCliente.SearchField = "CODCLI";
            this.ucBuscaCodCliente.SearchHeight = 20;
            this.ucBuscaCodCliente.SearchOnLeave = false;
            this.ucBuscaCodCliente.SearchWidth = 66;
            this.ucBuscaCodCliente.ShowAux = false;
            this.ucBuscaCodCliente.Size = new System.Drawing.Size(323, 42);
            this.ucBuscaCodCliente.TabIndex = 9;
            // 
            // ucBuscaCodFormulario
            // 
            this.ucBuscaCodFormulario.AdvancedFilter = "";
            this.ucBuscaCodFormulario.Arg = "";
            this.ucBuscaCodFormulario.Aux = "";
            this.ucBuscaCodFormulario.AuxField = null;
            this.ucBuscaCodFormulario.AuxHeight = 20;
            this.ucBuscaCodFormulario.AuxWidth = 41;
            this.ucBuscaCodFormulario.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucBuscaCodFormulario.CommonFilter = null;
            this.ucBuscaCodFormulario.Connection = null;
            this.ucBuscaCodFormulario.Description = "";
            this.ucBuscaCodFormulario.DescriptionField = "MODELO";
            this.ucBuscaCodFormulario.DescriptionHeight = 20;
            this.ucBuscaCodFormulario.DescriptionWidth = 196;
            this.ucBuscaCodFormulario.lblControl = "Código Formulário:";
            this.ucBuscaCodFormulario.Location = new System.Drawing.Point(14, 53);
            this.ucBuscaCodFormulario.Name = "ucBuscaCodFormulario";
            this.ucBuscaCodFormulario.NotFoundMessage = "Código de formulário não encontrado!";
            this.ucBuscaCodFormulario.PressTab = 2;
            this.ucBuscaCodFormulario.Query = "select * from cdformularios\r\nwhere codform = {0}";
            this.ucBuscaCodFormulario.SearchField = "CODFORM";
            this.ucBuscaCodFormulario.SearchHeight = 20;
            this.ucBuscaCodFormulario.SearchOnLeave = false;
            this.ucBuscaCodFormulario.SearchWidth = 66;
            this.ucBuscaCodFormulario.ShowAux = false;
            this.ucBuscaCodFormulario.Size = new System.Drawing.Size(315, 42);
            this.ucBuscaCodFormulario.TabIndex = 6;
            // 
            // containerBuscaCapa
            // 
            this.containerBuscaCapa.Controls.Add(this.lblNotaVlrTotal);
            this.containerBuscaCapa.Controls.Add(this.lblNotaCodNota);
            this.containerBuscaCapa.Controls.Add(this.lblNotaFantasiaCliente);
            this.containerBuscaCapa.Controls.Add(this.lblDescrCapaCodNota);
            this.containerBuscaCapa.Controls.Add(this.lblDescrCapaFantasiaCliente);
            this.containerBuscaCapa.Controls.Add(this.lblDescrCapaVlrTotal);
            this.containerBuscaCapa.Location = new System.Drawing.Point(163, 5);
            this.containerBuscaCapa.Name = "containerBuscaCapa";
            this.containerBuscaCapa.Size = new System.Drawing.Size(430, 48);
            this.containerBuscaCapa.TabIndex = 666;
            // 
            // lblNotaVlrTotal
            // 
            this.lblNotaVlrTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblNotaVlrTotal.Location = new System.Drawing.Point(335, 26);
            this.lblNotaVlrTotal.Name = "lblNotaVlrTotal";
            this.lblNotaVlrTotal.Size = new System.Drawing.Size(66, 19);
            this.lblNotaVlrTotal.TabIndex = 669;
            // 
            // lblNotaCodNota
            // 
            this.lblNotaCodNota.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblNotaCodNota.Location = new System.Drawing.Point(263, 27);
            this.lblNotaCodNota.Name = "lblNotaCodNota";
            this.lblNotaCodNota.Size = new System.Drawing.Size(66, 19);
            this.lblNotaCodNota.TabIndex = 668;
            // 
            // lblNotaFantasiaCliente
            // 
            this.lblNotaFantasiaCliente.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblNotaFantasiaCliente.Location = new System.Drawing.Point(1, 26);
            this.lblNotaFantasiaCliente.Name = "lblNotaFantasiaCliente";
            this.lblNotaFantasiaCliente.Size = new System.Drawing.Size(256, 19);
            this.lblNotaFantasiaCliente.TabIndex = 667;
            // 
            // lblDescrCapaCodNota
            // 
            this.lblDescrCapaCodNota.AutoSize = true;
            this.lblDescrCapaCodNota.Location = new System.Drawing.Point(260, 10);
            this.lblDescrCapaCodNota.Name = "lblDescrCapaCodNota";
            this.lblDescrCapaCodNota.Size = new System.Drawing.Size(58, 13);
            this.lblDescrCapaCodNota.TabIndex = 666;
            this.lblDescrCapaCodNota.Text = "Cod. Nota:";
            // 
            // lblDescrCapaFantasiaCliente
            // 
            this.lblDescrCapaFantasiaCliente.AutoSize = true;
            this.lblDescrCapaFantasiaCliente.Location = new System.Drawing.Point(-2, 10);
            this.lblDescrCapaFantasiaCliente.Name = "lblDescrCapaFantasiaCliente";
            this.lblDescrCapaFantasiaCliente.Size = new System.Drawing.Size(100, 13);
            this.lblDescrCapaFantasiaCliente.TabIndex = 666;
            this.lblDescrCapaFantasiaCliente.Text = "Fantasia do Cliente:";
            // 
            // lblDescrCapaVlrTotal
            // 
            this.lblDescrCapaVlrTotal.AutoSize = true;
            this.lblDescrCapaVlrTotal.Location = new System.Drawing.Point(332, 10);
            this.lblDescrCapaVlrTotal.Name = "lblDescrCapaVlrTotal";
            this.lblDescrCapaVlrTotal.Size = new System.Drawing.Size(61, 13);
            this.lblDescrCapaVlrTotal.TabIndex = 666;
            this.lblDescrCapaVlrTotal.Text = "Valor Total:";
            // 
            // lblIDBuscaCapa
            // 
            this.lblIDBuscaCapa.AutoSize = true;
            this.lblIDBuscaCapa.Location = new System.Drawing.Point(11, 15);
            this.lblIDBuscaCapa.Name = "lblIDBuscaCapa";
            this.lblIDBuscaCapa.Size = new System.Drawing.Size(21, 13);
            this.lblIDBuscaCapa.TabIndex = 0;
            this.lblIDBuscaCapa.Text = "ID:";
            // 
            // txtNotaID
            // 
            this.txtNotaID.AsDateTime = new System.DateTime(2012, 1, 5, 8, 24, 35, 81);
            this.txtNotaID.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtNotaID.DestacaValorNegativo = false;
            this.txtNotaID.Location = new System.Drawing.Point(14, 31);
            this.txtNotaID.MaxLength = 12;
            this.txtNotaID.Name = "txtNotaID";
            this.txtNotaID.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNotaID.Size = new System.Drawing.Size(66, 20);
            this.txtNotaID.TabIndex = 0;
            this.txtNotaID.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtNotaID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNotaID_KeyDown);
            // 
            // btnConfirmarAlteracoes
            // 
            this.btnConfirmarAlteracoes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirmarAlteracoes.Location = new System.Drawing.Point(601, 339);
            this.btnConfirmarAlteracoes.Name = "btnConfirmarAlteracoes";
            this.btnConfirmarAlteracoes.Size = new System.Drawing.Size(75, 23);
            this.btnConfirmarAlteracoes.TabIndex = 2;
            this.btnConfirmarAlteracoes.Text = "Confirmar";
            this.btnConfirmarAlteracoes.UseVisualStyleBackColor = true;
            this.btnConfirmarAlteracoes.Click += new System.EventHandler(this.ToConfirm);
            // 
            // flpCorrecaoEmissaoNotas
            // 
            this.flpCorrecaoEmissaoNotas.AutoSize = true;
            this.flpCorrecaoEmissaoNotas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.flpCorrecaoEmissaoNotas.Controls.Add(this.gbItem);
            this.flpCorrecaoEmissaoNotas.Controls.Add(this.btnConfirmarAlteracoes);
            this.flpCorrecaoEmissaoNotas.Controls.Add(this.gbCapa);
            this.flpCorrecaoEmissaoNotas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpCorrecaoEmissaoNotas.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpCorrecaoEmissaoNotas.Location = new System.Drawing.Point(0, 0);
            this.flpCorrecaoEmissaoNotas.Name = "flpCorrecaoEmissaoNotas";
            this.flpCorrecaoEmissaoNotas.Size = new System.Drawing.Size(684, 438);
            this.flpCorrecaoEmissaoNotas.TabIndex = 0;
            // 
            // ucCorrecaoEmissaoNota
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flpCorrecaoEmissaoNotas);
            this.Name = "ucCorrecaoEmissaoNota";
            this.Size = new System.Drawing.Size(684, 438);
            this.gbItem.ResumeLayout(false);
            this.gbItem.PerformLayout();
            this.ContainerBuscaItem.ResumeLayout(false);
            this.ContainerBuscaItem.PerformLayout();
            this.gbItemPIS.ResumeLayout(false);
            this.gbItemCOFINS.ResumeLayout(false);
            this.gbCapa.ResumeLayout(false);
            this.gbCapa.PerformLayout();
            this.containerBuscaCapa.ResumeLayout(false);
            this.containerBuscaCapa.PerformLayout();
            this.flpCorrecaoEmissaoNotas.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox gbItem;
        private System.Windows.Forms.Label lblIDBuscaItem;
        private Draberix.Controls.talsatorTextBox txtItemID;
        private System.Windows.Forms.GroupBox gbCapa;
        private System.Windows.Forms.Label lblIDBuscaCapa;
        private Draberix.Controls.talsatorTextBox txtNotaID;
        private System.Windows.Forms.Label lblDescrDetalheFantasiaCliente;
        private System.Windows.Forms.Label lblDescrDetalheVlrTotal;
        private System.Windows.Forms.Label lblDescrDetalheCodNota;
        private System.Windows.Forms.Label lblDescrCapaFantasiaCliente;
        private System.Windows.Forms.Label lblDescrCapaVlrTotal;
        private System.Windows.Forms.Label lblDescrCapaCodNota;
        private System.Windows.Forms.GroupBox gbItemCOFINS;
        private System.Windows.Forms.GroupBox gbItemPIS;
        private System.Windows.Forms.Button btnConfirmarAlteracoes;
        private System.Windows.Forms.Panel ContainerBuscaItem;
        private System.Windows.Forms.Panel containerBuscaCapa;
        private ucBuscaComposta ucBuscaItemCSTCOFINS;
        private ucBuscaComposta ucBuscaItemCSTPIS;
        private ucBuscaComposta ucBuscaItemNaturezaReceitaCOFINS;
        private ucBuscaComposta ucBuscaItemNaturezaReceitaPIS;
        private System.Windows.Forms.Label lblItemVlrTotal;
        private System.Windows.Forms.Label lblItemCodNota;
        private System.Windows.Forms.Label lblItemFantasiaCliente;
        private System.Windows.Forms.Label lblNotaVlrTotal;
        private System.Windows.Forms.Label lblNotaCodNota;
        private System.Windows.Forms.Label lblNotaFantasiaCliente;
        private ucBuscaComposta ucBuscaItemCFOP;
        private ucBuscaComposta ucBuscaTipoProduto;
        private ucBuscaComposta ucBuscaCodNatBaseCredCredCOFINS;
        private ucBuscaComposta ucBuscaCodTipoCredCOFINS;
        private ucBuscaComposta ucBuscaCodCliente;
        private ucBuscaComposta ucBuscaCodFormulario;
        private ucBuscaComposta ucBuscaCodTipoCredPIS;
        private ucBuscaComposta ucBuscaCodNatBaseCredCredPIS;
        private System.Windows.Forms.FlowLayoutPanel flpCorrecaoEmissaoNotas;
        private System.Windows.Forms.Button btnCapaPesquisa;
        private System.Windows.Forms.Button btnItemPesquisa;
    }
}
