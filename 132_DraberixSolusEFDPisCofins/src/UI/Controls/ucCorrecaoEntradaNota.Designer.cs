namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    partial class ucCorrecaoEntradaNota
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCorrecaoEntradaNota));
            this.chkCapa = new System.Windows.Forms.CheckBox();
            this.pnlAgrupamento = new System.Windows.Forms.Panel();
            this.cmbAgrupamento = new System.Windows.Forms.ComboBox();
            this.lblAgrupamento = new System.Windows.Forms.Label();
            this.pnlModeloDocIcms = new System.Windows.Forms.Panel();
            this.txtid_fis_doc_icms = new System.Windows.Forms.TextBox();
            this.lblfis_doc_icms_descricao = new System.Windows.Forms.Label();
            this.btnPesquisaDocumentoFiscalICMS = new System.Windows.Forms.Button();
            this.lblFisDocIcms = new System.Windows.Forms.Label();
            this.pnlFornecedor = new System.Windows.Forms.Panel();
            this.txtIdFornecedor = new System.Windows.Forms.TextBox();
            this.lblCnpjForn = new System.Windows.Forms.Label();
            this.btnPesquisaForncedor = new System.Windows.Forms.Button();
            this.lblFantasiaForn = new System.Windows.Forms.Label();
            this.lblForn = new System.Windows.Forms.Label();
            this.pnlInfoBasicas = new System.Windows.Forms.Panel();
            this.lblVlrTotNota = new System.Windows.Forms.Label();
            this.lblFantasia = new System.Windows.Forms.Label();
            this.lblCodNota = new System.Windows.Forms.Label();
            this.lblTotNotaCapa = new System.Windows.Forms.Label();
            this.lblIdCapa = new System.Windows.Forms.Label();
            this.btnPesquisa = new System.Windows.Forms.Button();
            this.txtId = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblFantasiaCapa = new System.Windows.Forms.Label();
            this.lblCodNotaCapa = new System.Windows.Forms.Label();
            this.pnlCOD_TIPO_CREDITO_COFINS = new System.Windows.Forms.Panel();
            this.txtIdTipoCredApurCofins = new System.Windows.Forms.TextBox();
            this.lblCodTipoCredApurCofins = new System.Windows.Forms.Label();
            this.btnTipoCredApurCofins = new System.Windows.Forms.Button();
            this.lblDescTipoCredApurCofins = new System.Windows.Forms.Label();
            this.lblTipoCredApurCofins = new System.Windows.Forms.Label();
            this.pnlCOD_TIPO_CREDITO_PIS = new System.Windows.Forms.Panel();
            this.txtIdTipoCredApurPis = new System.Windows.Forms.TextBox();
            this.lblDescTipoCredApurPis = new System.Windows.Forms.Label();
            this.lblCodTipoCredApurPis = new System.Windows.Forms.Label();
            this.btnTipoCredApurPis = new System.Windows.Forms.Button();
            this.lblTipoCredApurPis = new System.Windows.Forms.Label();
            this.pnlCOD_NAT_BC_CRED_COFINS = new System.Windows.Forms.Panel();
            this.txtIdBaseCalcCredCofins = new System.Windows.Forms.TextBox();
            this.btnBaseCalcCredCofins = new System.Windows.Forms.Button();
            this.lblCodBaseCalcCredCofins = new System.Windows.Forms.Label();
            this.lblDescBaseCalcCredCofins = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlCOD_NAT_BC_CRED_PIS = new System.Windows.Forms.Panel();
            this.txtIdBaseCalcCredPis = new System.Windows.Forms.TextBox();
            this.lblDescBaseCalcCredPis = new System.Windows.Forms.Label();
            this.lblCodBaseCalcCredPis = new System.Windows.Forms.Label();
            this.btnBaseCalcCredPis = new System.Windows.Forms.Button();
            this.lblBaseCalcCredPis = new System.Windows.Forms.Label();
            this.pnlCSTCOFINS = new System.Windows.Forms.Panel();
            this.txtIDCSTCOFINS = new System.Windows.Forms.TextBox();
            this.lblCodCSTCOFINS = new System.Windows.Forms.Label();
            this.lblCSTCOFINS = new System.Windows.Forms.Label();
            this.btnBuscaCSTCOFINS = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlTIPOPRODUTO = new System.Windows.Forms.Panel();
            this.txtIDTIPOPRODUTO = new System.Windows.Forms.TextBox();
            this.lblTIPOPRODUTO = new System.Windows.Forms.Label();
            this.btnBuscaTIPOPRODUTO = new System.Windows.Forms.Button();
            this.lblDescricaoTipoProduto = new System.Windows.Forms.Label();
            this.pnlCSTPIS = new System.Windows.Forms.Panel();
            this.txtIDCSTPIS = new System.Windows.Forms.TextBox();
            this.lblCSTPIS = new System.Windows.Forms.Label();
            this.btnBuscaCSTPIS = new System.Windows.Forms.Button();
            this.lblCodCSTPIS = new System.Windows.Forms.Label();
            this.lblCstTipoPis = new System.Windows.Forms.Label();
            this.pnlPRODUTO = new System.Windows.Forms.Panel();
            this.txtIDPRODUTO = new System.Windows.Forms.TextBox();
            this.lblPRODUTOCODBARRA = new System.Windows.Forms.Label();
            this.lblPRODUTO = new System.Windows.Forms.Label();
            this.btnBuscaPRODUTO = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.chkItem = new System.Windows.Forms.CheckBox();
            this.btnConfirma = new System.Windows.Forms.Button();
            this.pnlCapa = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlCodNota = new System.Windows.Forms.Panel();
            this.txtCodNota = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlChaveAcesso = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtChaveAcesso = new System.Windows.Forms.TextBox();
            this.pnlSerie = new System.Windows.Forms.Panel();
            this.txtSerie = new System.Windows.Forms.TextBox();
            this.pnlItem = new System.Windows.Forms.Panel();
            this.lblCfop = new System.Windows.Forms.Label();
            this.pnlCfop_entrada = new System.Windows.Forms.Panel();
            this.txtCFOP = new System.Windows.Forms.TextBox();
            this.lblCfopDesc = new System.Windows.Forms.Label();
            this.btnBuscaCfop = new System.Windows.Forms.Button();
            this.pnlAgrupamento.SuspendLayout();
            this.pnlModeloDocIcms.SuspendLayout();
            this.pnlFornecedor.SuspendLayout();
            this.pnlInfoBasicas.SuspendLayout();
            this.pnlCOD_TIPO_CREDITO_COFINS.SuspendLayout();
            this.pnlCOD_TIPO_CREDITO_PIS.SuspendLayout();
            this.pnlCOD_NAT_BC_CRED_COFINS.SuspendLayout();
            this.pnlCOD_NAT_BC_CRED_PIS.SuspendLayout();
            this.pnlCSTCOFINS.SuspendLayout();
            this.pnlTIPOPRODUTO.SuspendLayout();
            this.pnlCSTPIS.SuspendLayout();
            this.pnlPRODUTO.SuspendLayout();
            this.pnlCapa.SuspendLayout();
            this.pnlCodNota.SuspendLayout();
            this.pnlChaveAcesso.SuspendLayout();
            this.pnlSerie.SuspendLayout();
            this.pnlItem.SuspendLayout();
            this.pnlCfop_entrada.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkCapa
            // 
            this.chkCapa.AutoSize = true;
            this.chkCapa.BackColor = System.Drawing.SystemColors.Control;
            this.chkCapa.Location = new System.Drawing.Point(13, 49);
            this.chkCapa.Name = "chkCapa";
            this.chkCapa.Size = new System.Drawing.Size(51, 17);
            this.chkCapa.TabIndex = 1;
            this.chkCapa.Text = "Capa";
            this.chkCapa.UseVisualStyleBackColor = false;
            this.chkCapa.CheckedChanged += new System.EventHandler(this.chkCapa_CheckedChanged);
            // 
            // pnlAgrupamento
            // 
            this.pnlAgrupamento.Controls.Add(this.cmbAgrupamento);
            this.pnlAgrupamento.Enabled = false;
            this.pnlAgrupamento.Location = new System.Drawing.Point(6, 16);
            this.pnlAgrupamento.Name = "pnlAgrupamento";
            this.pnlAgrupamento.Size = new System.Drawing.Size(145, 39);
            this.pnlAgrupamento.TabIndex = 0;
            // 
            // cmbAgrupamento
            // 
            this.cmbAgrupamento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAgrupamento.FormattingEnabled = true;
            this.cmbAgrupamento.Location = new System.Drawing.Point(3, 14);
            this.cmbAgrupamento.Name = "cmbAgrupamento";
            this.cmbAgrupamento.Size = new System.Drawing.Size(136, 21);
            this.cmbAgrupamento.TabIndex = 0;
            this.cmbAgrupamento.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbAgrupamento_KeyDown);
            // 
            // lblAgrupamento
            // 
            this.lblAgrupamento.AutoSize = true;
            this.lblAgrupamento.Location = new System.Drawing.Point(7, 11);
            this.lblAgrupamento.Name = "lblAgrupamento";
            this.lblAgrupamento.Size = new System.Drawing.Size(73, 13);
            this.lblAgrupamento.TabIndex = 1;
            this.lblAgrupamento.Text = "Agrupamento:";
            // 
            // pnlModeloDocIcms
            // 
            this.pnlModeloDocIcms.Controls.Add(this.txtid_fis_doc_icms);
            this.pnlModeloDocIcms.Controls.Add(this.lblfis_doc_icms_descricao);
            this.pnlModeloDocIcms.Controls.Add(this.btnPesquisaDocumentoFiscalICMS);
            this.pnlModeloDocIcms.Enabled = false;
            this.pnlModeloDocIcms.Location = new System.Drawing.Point(3, 65);
            this.pnlModeloDocIcms.Name = "pnlModeloDocIcms";
            this.pnlModeloDocIcms.Size = new System.Drawing.Size(315, 39);
            this.pnlModeloDocIcms.TabIndex = 2;
            // 
            // txtid_fis_doc_icms
            // 
            this.txtid_fis_doc_icms.Location = new System.Drawing.Point(4, 14);
            this.txtid_fis_doc_icms.Name = "txtid_fis_doc_icms";
            this.txtid_fis_doc_icms.Size = new System.Drawing.Size(39, 20);
            this.txtid_fis_doc_icms.TabIndex = 5;
            this.txtid_fis_doc_icms.TextChanged += new System.EventHandler(this.txtid_fis_doc_icms_TextChanged);
            this.txtid_fis_doc_icms.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtid_fis_doc_icms_KeyDown);
            this.txtid_fis_doc_icms.Leave += new System.EventHandler(this.txtid_fis_doc_icms_Leave);
            // 
            // lblfis_doc_icms_descricao
            // 
            this.lblfis_doc_icms_descricao.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblfis_doc_icms_descricao.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblfis_doc_icms_descricao.Location = new System.Drawing.Point(79, 16);
            this.lblfis_doc_icms_descricao.Name = "lblfis_doc_icms_descricao";
            this.lblfis_doc_icms_descricao.Size = new System.Drawing.Size(233, 16);
            this.lblfis_doc_icms_descricao.TabIndex = 6;
            // 
            // btnPesquisaDocumentoFiscalICMS
            // 
            this.btnPesquisaDocumentoFiscalICMS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPesquisaDocumentoFiscalICMS.Image = global::Draberix.Solus.EFD.PisCofins.Properties.Resources.BUSCAPEQ;
            this.btnPesquisaDocumentoFiscalICMS.Location = new System.Drawing.Point(49, 11);
            this.btnPesquisaDocumentoFiscalICMS.Name = "btnPesquisaDocumentoFiscalICMS";
            this.btnPesquisaDocumentoFiscalICMS.Size = new System.Drawing.Size(24, 24);
            this.btnPesquisaDocumentoFiscalICMS.TabIndex = 1;
            this.btnPesquisaDocumentoFiscalICMS.UseVisualStyleBackColor = true;
            this.btnPesquisaDocumentoFiscalICMS.Click += new System.EventHandler(this.btnPesquisaDocumentoFiscalICMS_Click);
            // 
            // lblFisDocIcms
            // 
            this.lblFisDocIcms.AutoSize = true;
            this.lblFisDocIcms.Location = new System.Drawing.Point(5, 58);
            this.lblFisDocIcms.Name = "lblFisDocIcms";
            this.lblFisDocIcms.Size = new System.Drawing.Size(177, 13);
            this.lblFisDocIcms.TabIndex = 3;
            this.lblFisDocIcms.Text = "Modelo do Documento Fiscal ICMS:";
            // 
            // pnlFornecedor
            // 
            this.pnlFornecedor.Controls.Add(this.txtIdFornecedor);
            this.pnlFornecedor.Controls.Add(this.lblCnpjForn);
            this.pnlFornecedor.Controls.Add(this.btnPesquisaForncedor);
            this.pnlFornecedor.Controls.Add(this.lblFantasiaForn);
            this.pnlFornecedor.Enabled = false;
            this.pnlFornecedor.Location = new System.Drawing.Point(157, 16);
            this.pnlFornecedor.Name = "pnlFornecedor";
            this.pnlFornecedor.Size = new System.Drawing.Size(427, 39);
            this.pnlFornecedor.TabIndex = 4;
            // 
            // txtIdFornecedor
            // 
            this.txtIdFornecedor.Location = new System.Drawing.Point(3, 14);
            this.txtIdFornecedor.Name = "txtIdFornecedor";
            this.txtIdFornecedor.Size = new System.Drawing.Size(39, 20);
            this.txtIdFornecedor.TabIndex = 1;
            this.txtIdFornecedor.TextChanged += new System.EventHandler(this.txtIdFornecedor_TextChanged);
            this.txtIdFornecedor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdFornecedor_KeyDown);
            this.txtIdFornecedor.Leave += new System.EventHandler(this.txtIdFornecedor_Leave);
            // 
            // lblCnpjForn
            // 
            this.lblCnpjForn.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCnpjForn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCnpjForn.Location = new System.Drawing.Point(317, 16);
            this.lblCnpjForn.Name = "lblCnpjForn";
            this.lblCnpjForn.Size = new System.Drawing.Size(107, 16);
            this.lblCnpjForn.TabIndex = 3;
            // 
            // btnPesquisaForncedor
            // 
            this.btnPesquisaForncedor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPesquisaForncedor.Image = global::Draberix.Solus.EFD.PisCofins.Properties.Resources.BUSCAPEQ;
            this.btnPesquisaForncedor.Location = new System.Drawing.Point(48, 11);
            this.btnPesquisaForncedor.Name = "btnPesquisaForncedor";
            this.btnPesquisaForncedor.Size = new System.Drawing.Size(24, 24);
            this.btnPesquisaForncedor.TabIndex = 1;
            this.btnPesquisaForncedor.UseVisualStyleBackColor = true;
            this.btnPesquisaForncedor.Click += new System.EventHandler(this.btnPesquisaForncedor_Click);
            // 
            // lblFantasiaForn
            // 
            this.lblFantasiaForn.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblFantasiaForn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFantasiaForn.Location = new System.Drawing.Point(78, 16);
            this.lblFantasiaForn.Name = "lblFantasiaForn";
            this.lblFantasiaForn.Size = new System.Drawing.Size(233, 16);
            this.lblFantasiaForn.TabIndex = 2;
            // 
            // lblForn
            // 
            this.lblForn.AutoSize = true;
            this.lblForn.Location = new System.Drawing.Point(157, 11);
            this.lblForn.Name = "lblForn";
            this.lblForn.Size = new System.Drawing.Size(64, 13);
            this.lblForn.TabIndex = 5;
            this.lblForn.Text = "Fornecedor:";
            // 
            // pnlInfoBasicas
            // 
            this.pnlInfoBasicas.Controls.Add(this.lblVlrTotNota);
            this.pnlInfoBasicas.Controls.Add(this.lblFantasia);
            this.pnlInfoBasicas.Controls.Add(this.lblCodNota);
            this.pnlInfoBasicas.Controls.Add(this.lblTotNotaCapa);
            this.pnlInfoBasicas.Controls.Add(this.lblIdCapa);
            this.pnlInfoBasicas.Controls.Add(this.btnPesquisa);
            this.pnlInfoBasicas.Controls.Add(this.txtId);
            this.pnlInfoBasicas.Controls.Add(this.lblFantasiaCapa);
            this.pnlInfoBasicas.Controls.Add(this.lblCodNotaCapa);
            this.pnlInfoBasicas.Location = new System.Drawing.Point(3, 3);
            this.pnlInfoBasicas.Name = "pnlInfoBasicas";
            this.pnlInfoBasicas.Size = new System.Drawing.Size(673, 42);
            this.pnlInfoBasicas.TabIndex = 0;
            // 
            // lblVlrTotNota
            // 
            this.lblVlrTotNota.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblVlrTotNota.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblVlrTotNota.Location = new System.Drawing.Point(553, 18);
            this.lblVlrTotNota.Name = "lblVlrTotNota";
            this.lblVlrTotNota.Size = new System.Drawing.Size(109, 20);
            this.lblVlrTotNota.TabIndex = 5;
            this.lblVlrTotNota.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFantasia
            // 
            this.lblFantasia.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblFantasia.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFantasia.Location = new System.Drawing.Point(222, 18);
            this.lblFantasia.Name = "lblFantasia";
            this.lblFantasia.Size = new System.Drawing.Size(325, 20);
            this.lblFantasia.TabIndex = 4;
            this.lblFantasia.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCodNota
            // 
            this.lblCodNota.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCodNota.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodNota.Location = new System.Drawing.Point(150, 18);
            this.lblCodNota.Name = "lblCodNota";
            this.lblCodNota.Size = new System.Drawing.Size(66, 20);
            this.lblCodNota.TabIndex = 3;
            this.lblCodNota.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotNotaCapa
            // 
            this.lblTotNotaCapa.AutoSize = true;
            this.lblTotNotaCapa.Location = new System.Drawing.Point(550, 2);
            this.lblTotNotaCapa.Name = "lblTotNotaCapa";
            this.lblTotNotaCapa.Size = new System.Drawing.Size(78, 13);
            this.lblTotNotaCapa.TabIndex = 7;
            this.lblTotNotaCapa.Text = "Vlr. Total Nota:";
            // 
            // lblIdCapa
            // 
            this.lblIdCapa.AutoSize = true;
            this.lblIdCapa.Location = new System.Drawing.Point(8, 1);
            this.lblIdCapa.Name = "lblIdCapa";
            this.lblIdCapa.Size = new System.Drawing.Size(21, 13);
            this.lblIdCapa.TabIndex = 0;
            this.lblIdCapa.Text = "ID:";
            // 
            // btnPesquisa
            // 
            this.btnPesquisa.Enabled = false;
            this.btnPesquisa.Location = new System.Drawing.Point(80, 17);
            this.btnPesquisa.Name = "btnPesquisa";
            this.btnPesquisa.Size = new System.Drawing.Size(64, 20);
            this.btnPesquisa.TabIndex = 2;
            this.btnPesquisa.Text = "&Pesquisar";
            this.btnPesquisa.UseVisualStyleBackColor = true;
            this.btnPesquisa.Click += new System.EventHandler(this.btnPesquisa_Click);
            // 
            // txtId
            // 
            this.txtId.AsDateTime = new System.DateTime(2012, 3, 21, 14, 43, 19, 721);
            this.txtId.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtId.AutoSelectNextControl = false;
            this.txtId.DestacaValorNegativo = false;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(8, 17);
            this.txtId.MaxLength = 12;
            this.txtId.Name = "txtId";
            this.txtId.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtId.Size = new System.Drawing.Size(66, 20);
            this.txtId.TabIndex = 1;
            this.txtId.UnSelectedColor = System.Drawing.SystemColors.Window;
            this.txtId.TextChanged += new System.EventHandler(this.txtId_TextChanged);
            this.txtId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtId_KeyDown);
            this.txtId.Leave += new System.EventHandler(this.txtId_Leave);
            // 
            // lblFantasiaCapa
            // 
            this.lblFantasiaCapa.AutoSize = true;
            this.lblFantasiaCapa.Location = new System.Drawing.Point(219, 2);
            this.lblFantasiaCapa.Name = "lblFantasiaCapa";
            this.lblFantasiaCapa.Size = new System.Drawing.Size(50, 13);
            this.lblFantasiaCapa.TabIndex = 5;
            this.lblFantasiaCapa.Text = "Fantasia:";
            // 
            // lblCodNotaCapa
            // 
            this.lblCodNotaCapa.AutoSize = true;
            this.lblCodNotaCapa.Location = new System.Drawing.Point(147, 2);
            this.lblCodNotaCapa.Name = "lblCodNotaCapa";
            this.lblCodNotaCapa.Size = new System.Drawing.Size(58, 13);
            this.lblCodNotaCapa.TabIndex = 3;
            this.lblCodNotaCapa.Text = "Cód. Nota:";
            // 
            // pnlCOD_TIPO_CREDITO_COFINS
            // 
            this.pnlCOD_TIPO_CREDITO_COFINS.Controls.Add(this.txtIdTipoCredApurCofins);
            this.pnlCOD_TIPO_CREDITO_COFINS.Controls.Add(this.lblCodTipoCredApurCofins);
            this.pnlCOD_TIPO_CREDITO_COFINS.Controls.Add(this.btnTipoCredApurCofins);
            this.pnlCOD_TIPO_CREDITO_COFINS.Controls.Add(this.lblDescTipoCredApurCofins);
            this.pnlCOD_TIPO_CREDITO_COFINS.Enabled = false;
            this.pnlCOD_TIPO_CREDITO_COFINS.Location = new System.Drawing.Point(338, 146);
            this.pnlCOD_TIPO_CREDITO_COFINS.Name = "pnlCOD_TIPO_CREDITO_COFINS";
            this.pnlCOD_TIPO_CREDITO_COFINS.Size = new System.Drawing.Size(324, 35);
            this.pnlCOD_TIPO_CREDITO_COFINS.TabIndex = 8;
            // 
            // txtIdTipoCredApurCofins
            // 
            this.txtIdTipoCredApurCofins.Location = new System.Drawing.Point(6, 11);
            this.txtIdTipoCredApurCofins.Name = "txtIdTipoCredApurCofins";
            this.txtIdTipoCredApurCofins.Size = new System.Drawing.Size(55, 20);
            this.txtIdTipoCredApurCofins.TabIndex = 5;
            this.txtIdTipoCredApurCofins.TextChanged += new System.EventHandler(this.txtIdTipoCredApurCofins_TextChanged);
            this.txtIdTipoCredApurCofins.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdTipoCredApurCofins_KeyDown);
            this.txtIdTipoCredApurCofins.Leave += new System.EventHandler(this.txtIdTipoCredApurCofins_Leave);
            // 
            // lblCodTipoCredApurCofins
            // 
            this.lblCodTipoCredApurCofins.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCodTipoCredApurCofins.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodTipoCredApurCofins.Location = new System.Drawing.Point(99, 12);
            this.lblCodTipoCredApurCofins.Name = "lblCodTipoCredApurCofins";
            this.lblCodTipoCredApurCofins.Size = new System.Drawing.Size(31, 18);
            this.lblCodTipoCredApurCofins.TabIndex = 3;
            this.lblCodTipoCredApurCofins.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnTipoCredApurCofins
            // 
            this.btnTipoCredApurCofins.Image = ((System.Drawing.Image)(resources.GetObject("btnTipoCredApurCofins.Image")));
            this.btnTipoCredApurCofins.Location = new System.Drawing.Point(67, 10);
            this.btnTipoCredApurCofins.Name = "btnTipoCredApurCofins";
            this.btnTipoCredApurCofins.Size = new System.Drawing.Size(26, 23);
            this.btnTipoCredApurCofins.TabIndex = 2;
            this.btnTipoCredApurCofins.UseVisualStyleBackColor = true;
            this.btnTipoCredApurCofins.Click += new System.EventHandler(this.btnTipoCredApurCofins_Click);
            // 
            // lblDescTipoCredApurCofins
            // 
            this.lblDescTipoCredApurCofins.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblDescTipoCredApurCofins.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescTipoCredApurCofins.Location = new System.Drawing.Point(136, 12);
            this.lblDescTipoCredApurCofins.Name = "lblDescTipoCredApurCofins";
            this.lblDescTipoCredApurCofins.Size = new System.Drawing.Size(178, 18);
            this.lblDescTipoCredApurCofins.TabIndex = 4;
            // 
            // lblTipoCredApurCofins
            // 
            this.lblTipoCredApurCofins.AutoEllipsis = true;
            this.lblTipoCredApurCofins.AutoSize = true;
            this.lblTipoCredApurCofins.Location = new System.Drawing.Point(341, 139);
            this.lblTipoCredApurCofins.Name = "lblTipoCredApurCofins";
            this.lblTipoCredApurCofins.Size = new System.Drawing.Size(109, 13);
            this.lblTipoCredApurCofins.TabIndex = 0;
            this.lblTipoCredApurCofins.Text = "Tipo Crédito COFINS:";
            // 
            // pnlCOD_TIPO_CREDITO_PIS
            // 
            this.pnlCOD_TIPO_CREDITO_PIS.Controls.Add(this.txtIdTipoCredApurPis);
            this.pnlCOD_TIPO_CREDITO_PIS.Controls.Add(this.lblDescTipoCredApurPis);
            this.pnlCOD_TIPO_CREDITO_PIS.Controls.Add(this.lblCodTipoCredApurPis);
            this.pnlCOD_TIPO_CREDITO_PIS.Controls.Add(this.btnTipoCredApurPis);
            this.pnlCOD_TIPO_CREDITO_PIS.Enabled = false;
            this.pnlCOD_TIPO_CREDITO_PIS.Location = new System.Drawing.Point(6, 145);
            this.pnlCOD_TIPO_CREDITO_PIS.Name = "pnlCOD_TIPO_CREDITO_PIS";
            this.pnlCOD_TIPO_CREDITO_PIS.Size = new System.Drawing.Size(326, 35);
            this.pnlCOD_TIPO_CREDITO_PIS.TabIndex = 4;
            // 
            // txtIdTipoCredApurPis
            // 
            this.txtIdTipoCredApurPis.Location = new System.Drawing.Point(7, 11);
            this.txtIdTipoCredApurPis.Name = "txtIdTipoCredApurPis";
            this.txtIdTipoCredApurPis.Size = new System.Drawing.Size(53, 20);
            this.txtIdTipoCredApurPis.TabIndex = 5;
            this.txtIdTipoCredApurPis.TextChanged += new System.EventHandler(this.txtIdTipoCredApurPis_TextChanged);
            this.txtIdTipoCredApurPis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdTipoCredApurPis_KeyDown);
            this.txtIdTipoCredApurPis.Leave += new System.EventHandler(this.txtIdTipoCredApurPis_Leave);
            // 
            // lblDescTipoCredApurPis
            // 
            this.lblDescTipoCredApurPis.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblDescTipoCredApurPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescTipoCredApurPis.Location = new System.Drawing.Point(135, 12);
            this.lblDescTipoCredApurPis.Name = "lblDescTipoCredApurPis";
            this.lblDescTipoCredApurPis.Size = new System.Drawing.Size(188, 18);
            this.lblDescTipoCredApurPis.TabIndex = 4;
            // 
            // lblCodTipoCredApurPis
            // 
            this.lblCodTipoCredApurPis.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCodTipoCredApurPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodTipoCredApurPis.Location = new System.Drawing.Point(98, 12);
            this.lblCodTipoCredApurPis.Name = "lblCodTipoCredApurPis";
            this.lblCodTipoCredApurPis.Size = new System.Drawing.Size(31, 18);
            this.lblCodTipoCredApurPis.TabIndex = 3;
            this.lblCodTipoCredApurPis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnTipoCredApurPis
            // 
            this.btnTipoCredApurPis.Image = ((System.Drawing.Image)(resources.GetObject("btnTipoCredApurPis.Image")));
            this.btnTipoCredApurPis.Location = new System.Drawing.Point(66, 10);
            this.btnTipoCredApurPis.Name = "btnTipoCredApurPis";
            this.btnTipoCredApurPis.Size = new System.Drawing.Size(26, 23);
            this.btnTipoCredApurPis.TabIndex = 2;
            this.btnTipoCredApurPis.UseVisualStyleBackColor = true;
            this.btnTipoCredApurPis.Click += new System.EventHandler(this.btnTipoCredApurPis_Click);
            // 
            // lblTipoCredApurPis
            // 
            this.lblTipoCredApurPis.AutoEllipsis = true;
            this.lblTipoCredApurPis.AutoSize = true;
            this.lblTipoCredApurPis.Location = new System.Drawing.Point(9, 138);
            this.lblTipoCredApurPis.Name = "lblTipoCredApurPis";
            this.lblTipoCredApurPis.Size = new System.Drawing.Size(87, 13);
            this.lblTipoCredApurPis.TabIndex = 0;
            this.lblTipoCredApurPis.Text = "Tipo Crédito PIS:";
            // 
            // pnlCOD_NAT_BC_CRED_COFINS
            // 
            this.pnlCOD_NAT_BC_CRED_COFINS.Controls.Add(this.txtIdBaseCalcCredCofins);
            this.pnlCOD_NAT_BC_CRED_COFINS.Controls.Add(this.btnBaseCalcCredCofins);
            this.pnlCOD_NAT_BC_CRED_COFINS.Controls.Add(this.lblCodBaseCalcCredCofins);
            this.pnlCOD_NAT_BC_CRED_COFINS.Controls.Add(this.lblDescBaseCalcCredCofins);
            this.pnlCOD_NAT_BC_CRED_COFINS.Enabled = false;
            this.pnlCOD_NAT_BC_CRED_COFINS.Location = new System.Drawing.Point(338, 191);
            this.pnlCOD_NAT_BC_CRED_COFINS.Name = "pnlCOD_NAT_BC_CRED_COFINS";
            this.pnlCOD_NAT_BC_CRED_COFINS.Size = new System.Drawing.Size(324, 34);
            this.pnlCOD_NAT_BC_CRED_COFINS.TabIndex = 7;
            // 
            // txtIdBaseCalcCredCofins
            // 
            this.txtIdBaseCalcCredCofins.Location = new System.Drawing.Point(6, 10);
            this.txtIdBaseCalcCredCofins.Name = "txtIdBaseCalcCredCofins";
            this.txtIdBaseCalcCredCofins.Size = new System.Drawing.Size(55, 20);
            this.txtIdBaseCalcCredCofins.TabIndex = 5;
            this.txtIdBaseCalcCredCofins.TextChanged += new System.EventHandler(this.txtIdBaseCalcCredCofins_TextChanged);
            this.txtIdBaseCalcCredCofins.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdBaseCalcCredCofins_KeyDown);
            this.txtIdBaseCalcCredCofins.Leave += new System.EventHandler(this.txtIdBaseCalcCredCofins_Leave);
            // 
            // btnBaseCalcCredCofins
            // 
            this.btnBaseCalcCredCofins.Image = ((System.Drawing.Image)(resources.GetObject("btnBaseCalcCredCofins.Image")));
            this.btnBaseCalcCredCofins.Location = new System.Drawing.Point(67, 9);
            this.btnBaseCalcCredCofins.Name = "btnBaseCalcCredCofins";
            this.btnBaseCalcCredCofins.Size = new System.Drawing.Size(26, 23);
            this.btnBaseCalcCredCofins.TabIndex = 2;
            this.btnBaseCalcCredCofins.UseVisualStyleBackColor = true;
            this.btnBaseCalcCredCofins.Click += new System.EventHandler(this.btnBaseCalcCredCofins_Click);
            // 
            // lblCodBaseCalcCredCofins
            // 
            this.lblCodBaseCalcCredCofins.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCodBaseCalcCredCofins.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodBaseCalcCredCofins.Location = new System.Drawing.Point(99, 11);
            this.lblCodBaseCalcCredCofins.Name = "lblCodBaseCalcCredCofins";
            this.lblCodBaseCalcCredCofins.Size = new System.Drawing.Size(31, 18);
            this.lblCodBaseCalcCredCofins.TabIndex = 3;
            this.lblCodBaseCalcCredCofins.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDescBaseCalcCredCofins
            // 
            this.lblDescBaseCalcCredCofins.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblDescBaseCalcCredCofins.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescBaseCalcCredCofins.Location = new System.Drawing.Point(136, 11);
            this.lblDescBaseCalcCredCofins.Name = "lblDescBaseCalcCredCofins";
            this.lblDescBaseCalcCredCofins.Size = new System.Drawing.Size(178, 18);
            this.lblDescBaseCalcCredCofins.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(341, 183);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Base Cálculo Crédito COFINS:";
            // 
            // pnlCOD_NAT_BC_CRED_PIS
            // 
            this.pnlCOD_NAT_BC_CRED_PIS.Controls.Add(this.txtIdBaseCalcCredPis);
            this.pnlCOD_NAT_BC_CRED_PIS.Controls.Add(this.lblDescBaseCalcCredPis);
            this.pnlCOD_NAT_BC_CRED_PIS.Controls.Add(this.lblCodBaseCalcCredPis);
            this.pnlCOD_NAT_BC_CRED_PIS.Controls.Add(this.btnBaseCalcCredPis);
            this.pnlCOD_NAT_BC_CRED_PIS.Enabled = false;
            this.pnlCOD_NAT_BC_CRED_PIS.Location = new System.Drawing.Point(6, 190);
            this.pnlCOD_NAT_BC_CRED_PIS.Name = "pnlCOD_NAT_BC_CRED_PIS";
            this.pnlCOD_NAT_BC_CRED_PIS.Size = new System.Drawing.Size(326, 35);
            this.pnlCOD_NAT_BC_CRED_PIS.TabIndex = 3;
            // 
            // txtIdBaseCalcCredPis
            // 
            this.txtIdBaseCalcCredPis.Location = new System.Drawing.Point(6, 12);
            this.txtIdBaseCalcCredPis.Name = "txtIdBaseCalcCredPis";
            this.txtIdBaseCalcCredPis.Size = new System.Drawing.Size(54, 20);
            this.txtIdBaseCalcCredPis.TabIndex = 5;
            this.txtIdBaseCalcCredPis.TextChanged += new System.EventHandler(this.txtIdBaseCalcCredPis_TextChanged);
            this.txtIdBaseCalcCredPis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdBaseCalcCredPis_KeyDown);
            this.txtIdBaseCalcCredPis.Leave += new System.EventHandler(this.txtIdBaseCalcCredPis_Leave);
            // 
            // lblDescBaseCalcCredPis
            // 
            this.lblDescBaseCalcCredPis.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblDescBaseCalcCredPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDescBaseCalcCredPis.Location = new System.Drawing.Point(135, 12);
            this.lblDescBaseCalcCredPis.Name = "lblDescBaseCalcCredPis";
            this.lblDescBaseCalcCredPis.Size = new System.Drawing.Size(188, 18);
            this.lblDescBaseCalcCredPis.TabIndex = 4;
            // 
            // lblCodBaseCalcCredPis
            // 
            this.lblCodBaseCalcCredPis.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCodBaseCalcCredPis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodBaseCalcCredPis.Location = new System.Drawing.Point(98, 12);
            this.lblCodBaseCalcCredPis.Name = "lblCodBaseCalcCredPis";
            this.lblCodBaseCalcCredPis.Size = new System.Drawing.Size(31, 18);
            this.lblCodBaseCalcCredPis.TabIndex = 3;
            this.lblCodBaseCalcCredPis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnBaseCalcCredPis
            // 
            this.btnBaseCalcCredPis.Image = ((System.Drawing.Image)(resources.GetObject("btnBaseCalcCredPis.Image")));
            this.btnBaseCalcCredPis.Location = new System.Drawing.Point(66, 10);
            this.btnBaseCalcCredPis.Name = "btnBaseCalcCredPis";
            this.btnBaseCalcCredPis.Size = new System.Drawing.Size(26, 23);
            this.btnBaseCalcCredPis.TabIndex = 2;
            this.btnBaseCalcCredPis.UseVisualStyleBackColor = true;
            this.btnBaseCalcCredPis.Click += new System.EventHandler(this.btnBaseCalcCredPis_Click);
            // 
            // lblBaseCalcCredPis
            // 
            this.lblBaseCalcCredPis.AutoEllipsis = true;
            this.lblBaseCalcCredPis.AutoSize = true;
            this.lblBaseCalcCredPis.Location = new System.Drawing.Point(9, 183);
            this.lblBaseCalcCredPis.Name = "lblBaseCalcCredPis";
            this.lblBaseCalcCredPis.Size = new System.Drawing.Size(128, 13);
            this.lblBaseCalcCredPis.TabIndex = 0;
            this.lblBaseCalcCredPis.Text = "Base Cálculo Crédito PIS:";
            // 
            // pnlCSTCOFINS
            // 
            this.pnlCSTCOFINS.Controls.Add(this.txtIDCSTCOFINS);
            this.pnlCSTCOFINS.Controls.Add(this.lblCodCSTCOFINS);
            this.pnlCSTCOFINS.Controls.Add(this.lblCSTCOFINS);
            this.pnlCSTCOFINS.Controls.Add(this.btnBuscaCSTCOFINS);
            this.pnlCSTCOFINS.Enabled = false;
            this.pnlCSTCOFINS.Location = new System.Drawing.Point(338, 100);
            this.pnlCSTCOFINS.Name = "pnlCSTCOFINS";
            this.pnlCSTCOFINS.Size = new System.Drawing.Size(322, 35);
            this.pnlCSTCOFINS.TabIndex = 6;
            // 
            // txtIDCSTCOFINS
            // 
            this.txtIDCSTCOFINS.Location = new System.Drawing.Point(6, 10);
            this.txtIDCSTCOFINS.Name = "txtIDCSTCOFINS";
            this.txtIDCSTCOFINS.Size = new System.Drawing.Size(55, 20);
            this.txtIDCSTCOFINS.TabIndex = 5;
            this.txtIDCSTCOFINS.TextChanged += new System.EventHandler(this.txtIDCSTCOFINS_TextChanged);
            this.txtIDCSTCOFINS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIDCSTCOFINS_KeyDown);
            this.txtIDCSTCOFINS.Leave += new System.EventHandler(this.txtIDCSTCOFINS_Leave);
            // 
            // lblCodCSTCOFINS
            // 
            this.lblCodCSTCOFINS.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCodCSTCOFINS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodCSTCOFINS.Location = new System.Drawing.Point(99, 12);
            this.lblCodCSTCOFINS.Name = "lblCodCSTCOFINS";
            this.lblCodCSTCOFINS.Size = new System.Drawing.Size(31, 18);
            this.lblCodCSTCOFINS.TabIndex = 3;
            this.lblCodCSTCOFINS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCSTCOFINS
            // 
            this.lblCSTCOFINS.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCSTCOFINS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCSTCOFINS.Location = new System.Drawing.Point(136, 12);
            this.lblCSTCOFINS.Name = "lblCSTCOFINS";
            this.lblCSTCOFINS.Size = new System.Drawing.Size(178, 18);
            this.lblCSTCOFINS.TabIndex = 4;
            // 
            // btnBuscaCSTCOFINS
            // 
            this.btnBuscaCSTCOFINS.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaCSTCOFINS.Image")));
            this.btnBuscaCSTCOFINS.Location = new System.Drawing.Point(67, 9);
            this.btnBuscaCSTCOFINS.Name = "btnBuscaCSTCOFINS";
            this.btnBuscaCSTCOFINS.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaCSTCOFINS.TabIndex = 2;
            this.btnBuscaCSTCOFINS.UseVisualStyleBackColor = true;
            this.btnBuscaCSTCOFINS.Click += new System.EventHandler(this.btnBuscaCSTCOFINS_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(341, 93);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "CST COFINS:";
            // 
            // pnlTIPOPRODUTO
            // 
            this.pnlTIPOPRODUTO.Controls.Add(this.txtIDTIPOPRODUTO);
            this.pnlTIPOPRODUTO.Controls.Add(this.lblTIPOPRODUTO);
            this.pnlTIPOPRODUTO.Controls.Add(this.btnBuscaTIPOPRODUTO);
            this.pnlTIPOPRODUTO.Enabled = false;
            this.pnlTIPOPRODUTO.Location = new System.Drawing.Point(338, 12);
            this.pnlTIPOPRODUTO.Name = "pnlTIPOPRODUTO";
            this.pnlTIPOPRODUTO.Size = new System.Drawing.Size(322, 33);
            this.pnlTIPOPRODUTO.TabIndex = 5;
            // 
            // txtIDTIPOPRODUTO
            // 
            this.txtIDTIPOPRODUTO.Location = new System.Drawing.Point(6, 10);
            this.txtIDTIPOPRODUTO.Name = "txtIDTIPOPRODUTO";
            this.txtIDTIPOPRODUTO.Size = new System.Drawing.Size(55, 20);
            this.txtIDTIPOPRODUTO.TabIndex = 4;
            this.txtIDTIPOPRODUTO.TextChanged += new System.EventHandler(this.txtIDTIPOPRODUTO_TextChanged);
            this.txtIDTIPOPRODUTO.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIDTIPOPRODUTO_KeyDown);
            this.txtIDTIPOPRODUTO.Leave += new System.EventHandler(this.txtIDTIPOPRODUTO_Leave);
            // 
            // lblTIPOPRODUTO
            // 
            this.lblTIPOPRODUTO.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblTIPOPRODUTO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTIPOPRODUTO.Location = new System.Drawing.Point(99, 12);
            this.lblTIPOPRODUTO.Name = "lblTIPOPRODUTO";
            this.lblTIPOPRODUTO.Size = new System.Drawing.Size(215, 16);
            this.lblTIPOPRODUTO.TabIndex = 3;
            // 
            // btnBuscaTIPOPRODUTO
            // 
            this.btnBuscaTIPOPRODUTO.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaTIPOPRODUTO.Image")));
            this.btnBuscaTIPOPRODUTO.Location = new System.Drawing.Point(67, 8);
            this.btnBuscaTIPOPRODUTO.Name = "btnBuscaTIPOPRODUTO";
            this.btnBuscaTIPOPRODUTO.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaTIPOPRODUTO.TabIndex = 2;
            this.btnBuscaTIPOPRODUTO.UseVisualStyleBackColor = true;
            this.btnBuscaTIPOPRODUTO.Click += new System.EventHandler(this.btnBuscaTIPOPRODUTO_Click);
            // 
            // lblDescricaoTipoProduto
            // 
            this.lblDescricaoTipoProduto.AutoSize = true;
            this.lblDescricaoTipoProduto.Location = new System.Drawing.Point(341, 6);
            this.lblDescricaoTipoProduto.Name = "lblDescricaoTipoProduto";
            this.lblDescricaoTipoProduto.Size = new System.Drawing.Size(86, 13);
            this.lblDescricaoTipoProduto.TabIndex = 0;
            this.lblDescricaoTipoProduto.Text = "Tipo do Produto:";
            // 
            // pnlCSTPIS
            // 
            this.pnlCSTPIS.Controls.Add(this.txtIDCSTPIS);
            this.pnlCSTPIS.Controls.Add(this.lblCSTPIS);
            this.pnlCSTPIS.Controls.Add(this.btnBuscaCSTPIS);
            this.pnlCSTPIS.Controls.Add(this.lblCodCSTPIS);
            this.pnlCSTPIS.Enabled = false;
            this.pnlCSTPIS.Location = new System.Drawing.Point(6, 100);
            this.pnlCSTPIS.Name = "pnlCSTPIS";
            this.pnlCSTPIS.Size = new System.Drawing.Size(326, 35);
            this.pnlCSTPIS.TabIndex = 2;
            // 
            // txtIDCSTPIS
            // 
            this.txtIDCSTPIS.Location = new System.Drawing.Point(7, 10);
            this.txtIDCSTPIS.Name = "txtIDCSTPIS";
            this.txtIDCSTPIS.Size = new System.Drawing.Size(53, 20);
            this.txtIDCSTPIS.TabIndex = 5;
            this.txtIDCSTPIS.TextChanged += new System.EventHandler(this.txtIDCSTPIS_TextChanged);
            this.txtIDCSTPIS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIDCSTPIS_KeyDown);
            this.txtIDCSTPIS.Leave += new System.EventHandler(this.txtIDCSTPIS_Leave);
            // 
            // lblCSTPIS
            // 
            this.lblCSTPIS.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCSTPIS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCSTPIS.Location = new System.Drawing.Point(135, 12);
            this.lblCSTPIS.Name = "lblCSTPIS";
            this.lblCSTPIS.Size = new System.Drawing.Size(188, 18);
            this.lblCSTPIS.TabIndex = 4;
            // 
            // btnBuscaCSTPIS
            // 
            this.btnBuscaCSTPIS.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaCSTPIS.Image")));
            this.btnBuscaCSTPIS.Location = new System.Drawing.Point(66, 8);
            this.btnBuscaCSTPIS.Name = "btnBuscaCSTPIS";
            this.btnBuscaCSTPIS.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaCSTPIS.TabIndex = 2;
            this.btnBuscaCSTPIS.UseVisualStyleBackColor = true;
            this.btnBuscaCSTPIS.Click += new System.EventHandler(this.btnBuscaCSTPIS_Click);
            // 
            // lblCodCSTPIS
            // 
            this.lblCodCSTPIS.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCodCSTPIS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCodCSTPIS.Location = new System.Drawing.Point(98, 12);
            this.lblCodCSTPIS.Name = "lblCodCSTPIS";
            this.lblCodCSTPIS.Size = new System.Drawing.Size(31, 18);
            this.lblCodCSTPIS.TabIndex = 3;
            this.lblCodCSTPIS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCstTipoPis
            // 
            this.lblCstTipoPis.AutoSize = true;
            this.lblCstTipoPis.Location = new System.Drawing.Point(11, 93);
            this.lblCstTipoPis.Name = "lblCstTipoPis";
            this.lblCstTipoPis.Size = new System.Drawing.Size(51, 13);
            this.lblCstTipoPis.TabIndex = 0;
            this.lblCstTipoPis.Text = "CST PIS:";
            // 
            // pnlPRODUTO
            // 
            this.pnlPRODUTO.Controls.Add(this.txtIDPRODUTO);
            this.pnlPRODUTO.Controls.Add(this.lblPRODUTOCODBARRA);
            this.pnlPRODUTO.Controls.Add(this.lblPRODUTO);
            this.pnlPRODUTO.Controls.Add(this.btnBuscaPRODUTO);
            this.pnlPRODUTO.Enabled = false;
            this.pnlPRODUTO.Location = new System.Drawing.Point(6, 13);
            this.pnlPRODUTO.Name = "pnlPRODUTO";
            this.pnlPRODUTO.Size = new System.Drawing.Size(326, 76);
            this.pnlPRODUTO.TabIndex = 1;
            // 
            // txtIDPRODUTO
            // 
            this.txtIDPRODUTO.Location = new System.Drawing.Point(6, 19);
            this.txtIDPRODUTO.Name = "txtIDPRODUTO";
            this.txtIDPRODUTO.Size = new System.Drawing.Size(54, 20);
            this.txtIDPRODUTO.TabIndex = 5;
            this.txtIDPRODUTO.TextChanged += new System.EventHandler(this.txtIDPRODUTO_TextChanged);
            this.txtIDPRODUTO.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIDPRODUTO_KeyDown);
            this.txtIDPRODUTO.Leave += new System.EventHandler(this.txtIDPRODUTO_Leave);
            // 
            // lblPRODUTOCODBARRA
            // 
            this.lblPRODUTOCODBARRA.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblPRODUTOCODBARRA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPRODUTOCODBARRA.Location = new System.Drawing.Point(98, 19);
            this.lblPRODUTOCODBARRA.Name = "lblPRODUTOCODBARRA";
            this.lblPRODUTOCODBARRA.Size = new System.Drawing.Size(225, 18);
            this.lblPRODUTOCODBARRA.TabIndex = 3;
            this.lblPRODUTOCODBARRA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPRODUTO
            // 
            this.lblPRODUTO.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblPRODUTO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPRODUTO.Location = new System.Drawing.Point(8, 44);
            this.lblPRODUTO.Name = "lblPRODUTO";
            this.lblPRODUTO.Size = new System.Drawing.Size(315, 16);
            this.lblPRODUTO.TabIndex = 4;
            // 
            // btnBuscaPRODUTO
            // 
            this.btnBuscaPRODUTO.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaPRODUTO.Image")));
            this.btnBuscaPRODUTO.Location = new System.Drawing.Point(66, 17);
            this.btnBuscaPRODUTO.Name = "btnBuscaPRODUTO";
            this.btnBuscaPRODUTO.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaPRODUTO.TabIndex = 2;
            this.btnBuscaPRODUTO.UseVisualStyleBackColor = true;
            this.btnBuscaPRODUTO.Click += new System.EventHandler(this.btnBuscaPRODUTO_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Produto:";
            // 
            // chkItem
            // 
            this.chkItem.AutoSize = true;
            this.chkItem.BackColor = System.Drawing.SystemColors.Control;
            this.chkItem.Location = new System.Drawing.Point(13, 176);
            this.chkItem.Name = "chkItem";
            this.chkItem.Size = new System.Drawing.Size(46, 17);
            this.chkItem.TabIndex = 0;
            this.chkItem.Text = "Item";
            this.chkItem.UseVisualStyleBackColor = false;
            this.chkItem.CheckedChanged += new System.EventHandler(this.chkItem_CheckedChanged);
            // 
            // btnConfirma
            // 
            this.btnConfirma.Location = new System.Drawing.Point(601, 427);
            this.btnConfirma.Name = "btnConfirma";
            this.btnConfirma.Size = new System.Drawing.Size(75, 23);
            this.btnConfirma.TabIndex = 9;
            this.btnConfirma.Text = "Confirmar";
            this.btnConfirma.UseVisualStyleBackColor = true;
            this.btnConfirma.Click += new System.EventHandler(this.btnConfirma_Click);
            // 
            // pnlCapa
            // 
            this.pnlCapa.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlCapa.Controls.Add(this.label7);
            this.pnlCapa.Controls.Add(this.pnlCodNota);
            this.pnlCapa.Controls.Add(this.label2);
            this.pnlCapa.Controls.Add(this.lblForn);
            this.pnlCapa.Controls.Add(this.label6);
            this.pnlCapa.Controls.Add(this.pnlChaveAcesso);
            this.pnlCapa.Controls.Add(this.pnlFornecedor);
            this.pnlCapa.Controls.Add(this.lblFisDocIcms);
            this.pnlCapa.Controls.Add(this.lblAgrupamento);
            this.pnlCapa.Controls.Add(this.pnlModeloDocIcms);
            this.pnlCapa.Controls.Add(this.pnlAgrupamento);
            this.pnlCapa.Controls.Add(this.pnlSerie);
            this.pnlCapa.Location = new System.Drawing.Point(3, 58);
            this.pnlCapa.Name = "pnlCapa";
            this.pnlCapa.Size = new System.Drawing.Size(673, 115);
            this.pnlCapa.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(590, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Cód. Nota";
            // 
            // pnlCodNota
            // 
            this.pnlCodNota.Controls.Add(this.txtCodNota);
            this.pnlCodNota.Enabled = false;
            this.pnlCodNota.Location = new System.Drawing.Point(587, 16);
            this.pnlCodNota.Name = "pnlCodNota";
            this.pnlCodNota.Size = new System.Drawing.Size(75, 39);
            this.pnlCodNota.TabIndex = 11;
            // 
            // txtCodNota
            // 
            this.txtCodNota.Location = new System.Drawing.Point(3, 14);
            this.txtCodNota.MaxLength = 9;
            this.txtCodNota.Name = "txtCodNota";
            this.txtCodNota.Size = new System.Drawing.Size(64, 20);
            this.txtCodNota.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(617, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Série:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(327, 58);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(94, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Chave de Acesso:";
            // 
            // pnlChaveAcesso
            // 
            this.pnlChaveAcesso.Controls.Add(this.label4);
            this.pnlChaveAcesso.Controls.Add(this.txtChaveAcesso);
            this.pnlChaveAcesso.Enabled = false;
            this.pnlChaveAcesso.Location = new System.Drawing.Point(324, 65);
            this.pnlChaveAcesso.Name = "pnlChaveAcesso";
            this.pnlChaveAcesso.Size = new System.Drawing.Size(284, 39);
            this.pnlChaveAcesso.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Location = new System.Drawing.Point(414, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(140, 16);
            this.label4.TabIndex = 3;
            // 
            // txtChaveAcesso
            // 
            this.txtChaveAcesso.Location = new System.Drawing.Point(6, 14);
            this.txtChaveAcesso.MaxLength = 44;
            this.txtChaveAcesso.Name = "txtChaveAcesso";
            this.txtChaveAcesso.Size = new System.Drawing.Size(272, 20);
            this.txtChaveAcesso.TabIndex = 7;
            // 
            // pnlSerie
            // 
            this.pnlSerie.Controls.Add(this.txtSerie);
            this.pnlSerie.Enabled = false;
            this.pnlSerie.Location = new System.Drawing.Point(613, 65);
            this.pnlSerie.Name = "pnlSerie";
            this.pnlSerie.Size = new System.Drawing.Size(49, 39);
            this.pnlSerie.TabIndex = 6;
            // 
            // txtSerie
            // 
            this.txtSerie.Location = new System.Drawing.Point(7, 14);
            this.txtSerie.MaxLength = 3;
            this.txtSerie.Name = "txtSerie";
            this.txtSerie.Size = new System.Drawing.Size(34, 20);
            this.txtSerie.TabIndex = 8;
            // 
            // pnlItem
            // 
            this.pnlItem.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlItem.Controls.Add(this.lblCfop);
            this.pnlItem.Controls.Add(this.lblTipoCredApurCofins);
            this.pnlItem.Controls.Add(this.pnlCfop_entrada);
            this.pnlItem.Controls.Add(this.label1);
            this.pnlItem.Controls.Add(this.label5);
            this.pnlItem.Controls.Add(this.pnlCOD_NAT_BC_CRED_COFINS);
            this.pnlItem.Controls.Add(this.lblCstTipoPis);
            this.pnlItem.Controls.Add(this.pnlCOD_TIPO_CREDITO_COFINS);
            this.pnlItem.Controls.Add(this.lblBaseCalcCredPis);
            this.pnlItem.Controls.Add(this.lblTipoCredApurPis);
            this.pnlItem.Controls.Add(this.lblDescricaoTipoProduto);
            this.pnlItem.Controls.Add(this.label3);
            this.pnlItem.Controls.Add(this.pnlPRODUTO);
            this.pnlItem.Controls.Add(this.pnlTIPOPRODUTO);
            this.pnlItem.Controls.Add(this.pnlCOD_TIPO_CREDITO_PIS);
            this.pnlItem.Controls.Add(this.pnlCSTCOFINS);
            this.pnlItem.Controls.Add(this.pnlCOD_NAT_BC_CRED_PIS);
            this.pnlItem.Controls.Add(this.pnlCSTPIS);
            this.pnlItem.Location = new System.Drawing.Point(3, 184);
            this.pnlItem.Name = "pnlItem";
            this.pnlItem.Size = new System.Drawing.Size(673, 237);
            this.pnlItem.TabIndex = 3;
            // 
            // lblCfop
            // 
            this.lblCfop.AutoSize = true;
            this.lblCfop.Location = new System.Drawing.Point(341, 47);
            this.lblCfop.Name = "lblCfop";
            this.lblCfop.Size = new System.Drawing.Size(151, 13);
            this.lblCfop.TabIndex = 7;
            this.lblCfop.Text = "CFOP - Operação de Compra :";
            // 
            // pnlCfop_entrada
            // 
            this.pnlCfop_entrada.Controls.Add(this.txtCFOP);
            this.pnlCfop_entrada.Controls.Add(this.lblCfopDesc);
            this.pnlCfop_entrada.Controls.Add(this.btnBuscaCfop);
            this.pnlCfop_entrada.Enabled = false;
            this.pnlCfop_entrada.Location = new System.Drawing.Point(338, 54);
            this.pnlCfop_entrada.Name = "pnlCfop_entrada";
            this.pnlCfop_entrada.Size = new System.Drawing.Size(322, 35);
            this.pnlCfop_entrada.TabIndex = 8;
            // 
            // txtCFOP
            // 
            this.txtCFOP.Location = new System.Drawing.Point(6, 10);
            this.txtCFOP.Name = "txtCFOP";
            this.txtCFOP.Size = new System.Drawing.Size(55, 20);
            this.txtCFOP.TabIndex = 5;
            this.txtCFOP.TextChanged += new System.EventHandler(this.txtCFOP_TextChanged);
            this.txtCFOP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCFOP_KeyDown);
            this.txtCFOP.Leave += new System.EventHandler(this.txtCFOP_Leave);
            // 
            // lblCfopDesc
            // 
            this.lblCfopDesc.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblCfopDesc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCfopDesc.Location = new System.Drawing.Point(99, 12);
            this.lblCfopDesc.Name = "lblCfopDesc";
            this.lblCfopDesc.Size = new System.Drawing.Size(215, 18);
            this.lblCfopDesc.TabIndex = 4;
            // 
            // btnBuscaCfop
            // 
            this.btnBuscaCfop.Image = ((System.Drawing.Image)(resources.GetObject("btnBuscaCfop.Image")));
            this.btnBuscaCfop.Location = new System.Drawing.Point(67, 9);
            this.btnBuscaCfop.Name = "btnBuscaCfop";
            this.btnBuscaCfop.Size = new System.Drawing.Size(26, 23);
            this.btnBuscaCfop.TabIndex = 2;
            this.btnBuscaCfop.UseVisualStyleBackColor = true;
            this.btnBuscaCfop.Click += new System.EventHandler(this.btnBuscaCfop_Click);
            // 
            // ucCorrecaoEntradaNota
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkItem);
            this.Controls.Add(this.btnConfirma);
            this.Controls.Add(this.chkCapa);
            this.Controls.Add(this.pnlItem);
            this.Controls.Add(this.pnlCapa);
            this.Controls.Add(this.pnlInfoBasicas);
            this.Name = "ucCorrecaoEntradaNota";
            this.Size = new System.Drawing.Size(682, 453);
            this.Load += new System.EventHandler(this.ucCorrecaoEntradaNota_Load);
            this.pnlAgrupamento.ResumeLayout(false);
            this.pnlModeloDocIcms.ResumeLayout(false);
            this.pnlModeloDocIcms.PerformLayout();
            this.pnlFornecedor.ResumeLayout(false);
            this.pnlFornecedor.PerformLayout();
            this.pnlInfoBasicas.ResumeLayout(false);
            this.pnlInfoBasicas.PerformLayout();
            this.pnlCOD_TIPO_CREDITO_COFINS.ResumeLayout(false);
            this.pnlCOD_TIPO_CREDITO_COFINS.PerformLayout();
            this.pnlCOD_TIPO_CREDITO_PIS.ResumeLayout(false);
            this.pnlCOD_TIPO_CREDITO_PIS.PerformLayout();
            this.pnlCOD_NAT_BC_CRED_COFINS.ResumeLayout(false);
            this.pnlCOD_NAT_BC_CRED_COFINS.PerformLayout();
            this.pnlCOD_NAT_BC_CRED_PIS.ResumeLayout(false);
            this.pnlCOD_NAT_BC_CRED_PIS.PerformLayout();
            this.pnlCSTCOFINS.ResumeLayout(false);
            this.pnlCSTCOFINS.PerformLayout();
            this.pnlTIPOPRODUTO.ResumeLayout(false);
            this.pnlTIPOPRODUTO.PerformLayout();
            this.pnlCSTPIS.ResumeLayout(false);
            this.pnlCSTPIS.PerformLayout();
            this.pnlPRODUTO.ResumeLayout(false);
            this.pnlPRODUTO.PerformLayout();
            this.pnlCapa.ResumeLayout(false);
            this.pnlCapa.PerformLayout();
            this.pnlCodNota.ResumeLayout(false);
            this.pnlCodNota.PerformLayout();
            this.pnlChaveAcesso.ResumeLayout(false);
            this.pnlChaveAcesso.PerformLayout();
            this.pnlSerie.ResumeLayout(false);
            this.pnlSerie.PerformLayout();
            this.pnlItem.ResumeLayout(false);
            this.pnlItem.PerformLayout();
            this.pnlCfop_entrada.ResumeLayout(false);
            this.pnlCfop_entrada.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblIdCapa;
        private System.Windows.Forms.Button btnPesquisa;
        private Draberix.Controls.talsatorTextBox txtId;
        private System.Windows.Forms.Panel pnlInfoBasicas;
        private System.Windows.Forms.Label lblTotNotaCapa;
        private System.Windows.Forms.Label lblFantasiaCapa;
        private System.Windows.Forms.Label lblCodNotaCapa;
        private System.Windows.Forms.ComboBox cmbAgrupamento;
        private System.Windows.Forms.Button btnPesquisaDocumentoFiscalICMS;
        private System.Windows.Forms.Label lblfis_doc_icms_descricao;
        private System.Windows.Forms.Button btnPesquisaForncedor;
        private System.Windows.Forms.Label lblFantasiaForn;
        private System.Windows.Forms.Panel pnlFornecedor;
        private System.Windows.Forms.Label lblForn;
        private System.Windows.Forms.Panel pnlAgrupamento;
        private System.Windows.Forms.Label lblAgrupamento;
        private System.Windows.Forms.Label lblCnpjForn;
        private System.Windows.Forms.Panel pnlModeloDocIcms;
        private System.Windows.Forms.Label lblFisDocIcms;
        private System.Windows.Forms.Panel pnlCapa;
        private System.Windows.Forms.Panel pnlItem;
        private System.Windows.Forms.Panel pnlCSTCOFINS;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblCodCSTCOFINS;
        private System.Windows.Forms.Label lblCSTCOFINS;
        private System.Windows.Forms.Button btnBuscaCSTCOFINS;
        private System.Windows.Forms.Panel pnlTIPOPRODUTO;
        private System.Windows.Forms.Label lblDescricaoTipoProduto;
        private System.Windows.Forms.Label lblTIPOPRODUTO;
        private System.Windows.Forms.Button btnBuscaTIPOPRODUTO;
        private System.Windows.Forms.Panel pnlCSTPIS;
        private System.Windows.Forms.Label lblCstTipoPis;
        private System.Windows.Forms.Panel pnlPRODUTO;
        private System.Windows.Forms.Label lblPRODUTOCODBARRA;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblPRODUTO;
        private System.Windows.Forms.Button btnBuscaPRODUTO;
        private System.Windows.Forms.Panel pnlCOD_NAT_BC_CRED_COFINS;
        private System.Windows.Forms.Button btnBaseCalcCredCofins;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblCodBaseCalcCredCofins;
        private System.Windows.Forms.Label lblDescBaseCalcCredCofins;
        private System.Windows.Forms.Panel pnlCOD_NAT_BC_CRED_PIS;
        private System.Windows.Forms.Label lblBaseCalcCredPis;
        private System.Windows.Forms.Label lblDescBaseCalcCredPis;
        private System.Windows.Forms.Label lblCodBaseCalcCredPis;
        private System.Windows.Forms.Button btnBaseCalcCredPis;
        private System.Windows.Forms.Panel pnlCOD_TIPO_CREDITO_PIS;
        private System.Windows.Forms.Label lblCodTipoCredApurPis;
        private System.Windows.Forms.Label lblTipoCredApurPis;
        private System.Windows.Forms.Button btnTipoCredApurPis;
        private System.Windows.Forms.Label lblDescTipoCredApurPis;
        private System.Windows.Forms.Label lblCodCSTPIS;
        private System.Windows.Forms.Label lblCSTPIS;
        private System.Windows.Forms.Button btnBuscaCSTPIS;
        private System.Windows.Forms.Panel pnlCOD_TIPO_CREDITO_COFINS;
        private System.Windows.Forms.Label lblTipoCredApurCofins;
        private System.Windows.Forms.Label lblCodTipoCredApurCofins;
        private System.Windows.Forms.Button btnTipoCredApurCofins;
        private System.Windows.Forms.Label lblDescTipoCredApurCofins;
        private System.Windows.Forms.CheckBox chkCapa;
        private System.Windows.Forms.CheckBox chkItem;
        private System.Windows.Forms.Button btnConfirma;
        private System.Windows.Forms.TextBox txtid_fis_doc_icms;
        private System.Windows.Forms.TextBox txtIdFornecedor;
        private System.Windows.Forms.TextBox txtIDPRODUTO;
        private System.Windows.Forms.TextBox txtIDTIPOPRODUTO;
        private System.Windows.Forms.TextBox txtIDCSTCOFINS;
        private System.Windows.Forms.TextBox txtIDCSTPIS;
        private System.Windows.Forms.TextBox txtIdTipoCredApurCofins;
        private System.Windows.Forms.TextBox txtIdTipoCredApurPis;
        private System.Windows.Forms.TextBox txtIdBaseCalcCredCofins;
        private System.Windows.Forms.TextBox txtIdBaseCalcCredPis;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pnlSerie;
        private System.Windows.Forms.TextBox txtSerie;
        private System.Windows.Forms.Label lblCfop;
        private System.Windows.Forms.Panel pnlCfop_entrada;
        private System.Windows.Forms.TextBox txtCFOP;
        private System.Windows.Forms.Label lblCfopDesc;
        private System.Windows.Forms.Button btnBuscaCfop;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel pnlChaveAcesso;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtChaveAcesso;
        private System.Windows.Forms.Label lblCodNota;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel pnlCodNota;
        private System.Windows.Forms.Label lblVlrTotNota;
        private System.Windows.Forms.Label lblFantasia;
        private System.Windows.Forms.TextBox txtCodNota;
    }
}
