using System;
using System.Drawing;
using System.Windows.Forms;

namespace Draberix.Solus
{
    // The piece of InitializeComponent that places the controls of the main tab (codes, genre/group, prices,
    // options), the location, alternate-code, supplier and packaging tabs and the tax template, and wires their
    // events; the other pieces (Part2, 3, 5, 6) create and set the rest.
    public partial class frmCadProdutos
    {
        private static void Poe(Control pai, Control c, int x, int y, int w, string texto)
        {
            c.Location = new Point(x, y);
            if (w > 0) c.Width = w;
            if (texto != null) c.Text = texto;
            if (c is Label && w == 0) ((Label)c).AutoSize = true;
            pai.Controls.Add(c);
        }

        private void InitializeComponentPart4()
        {
            this.label1.Name = "label1";
            this.label6.Name = "label6";
            this.lblDtCadastro.Name = "lblDtCadastro";
            this.label12.Name = "label12";
            this.lblDtAlteracao.Name = "lblDtAlteracao";
            this.label2.Name = "label2";
            this.txtCodBarra.Name = "txtCodBarra";
            this.btnIncluir.Name = "btnIncluir";
            this.label3.Name = "label3";
            this.txtDescricao.Name = "txtDescricao";
            this.label4.Name = "label4";
            this.txtDescrPDV.Name = "txtDescrPDV";
            this.label5.Name = "label5";
            this.pnlGenGrupo.Name = "pnlGenGrupo";
            this.label9.Name = "label9";
            this.txtGenero.Name = "txtGenero";
            this.btnGenero.Name = "btnGenero";
            this.lblGenero.Name = "lblGenero";
            this.btnAddGenero.Name = "btnAddGenero";
            this.label10.Name = "label10";
            this.txtGrupo.Name = "txtGrupo";
            this.btnGrupo.Name = "btnGrupo";
            this.lblGrupo.Name = "lblGrupo";
            this.btnAddGrupo.Name = "btnAddGrupo";
            this.label11.Name = "label11";
            this.txtSubGrupo.Name = "txtSubGrupo";
            this.btnSubGrupo.Name = "btnSubGrupo";
            this.lblSubGrupo.Name = "lblSubGrupo";
            this.btnAddSubGrupo.Name = "btnAddSubGrupo";
            this.grpValores.Name = "grpValores";
            this.label16.Name = "label16";
            this.txtPrecoEntrada.Name = "txtPrecoEntrada";
            this.label17.Name = "label17";
            this.txtPrecoCusto.Name = "txtPrecoCusto";
            this.label18.Name = "label18";
            this.txtMargParam.Name = "txtMargParam";
            this.label19.Name = "label19";
            this.txtMargBruta.Name = "txtMargBruta";
            this.label20.Name = "label20";
            this.txtPrecoVenda.Name = "txtPrecoVenda";
            this.label21.Name = "label21";
            this.txtPrecoMedio.Name = "txtPrecoMedio";
            this.label82.Name = "label82";
            this.lblMargemBruta.Name = "lblMargemBruta";
            this.grpOpcoes.Name = "grpOpcoes";
            this.chkPesavel.Name = "chkPesavel";
            this.chkPegarPeso.Name = "chkPegarPeso";
            this.chkImprimirEtq.Name = "chkImprimirEtq";
            this.chkInativo.Name = "chkInativo";
            this.cbGrade.Name = "cbGrade";
            this.chkComissao.Name = "chkComissao";
            this.chkImpItensComposicao.Name = "chkImpItensComposicao";
            this.chkSeparaUnidades.Name = "chkSeparaUnidades";
            this.chkExigeIdentificacaoCli.Name = "chkExigeIdentificacaoCli";
            this.chkPedeReceita.Name = "chkPedeReceita";
            this.chkPedeNumSerie.Name = "chkPedeNumSerie";
            this.label22.Name = "label22";
            this.txtObs.Name = "txtObs";
            this.label37.Name = "label37";
            this.txtCorredor.Name = "txtCorredor";
            this.grpCodAlternativo.Name = "grpCodAlternativo";
            this.label38.Name = "label38";
            this.txtCodAlternativo.Name = "txtCodAlternativo";
            this.btnAdicionarAlternativo.Name = "btnAdicionarAlternativo";
            this.btnRemoverAlternativo.Name = "btnRemoverAlternativo";
            this.lstAlter.Name = "lstAlter";
            this.label23.Name = "label23";
            this.lstFornecedor.Name = "lstFornecedor";
            this.btnAdicionarFornecedor.Name = "btnAdicionarFornecedor";
            this.btnRemoverFornecedor.Name = "btnRemoverFornecedor";
            this.label51.Name = "label51";
            this.txtDescPerc.Name = "txtDescPerc";
            this.label52.Name = "label52";
            this.txtDesc.Name = "txtDesc";
            this.grpModeloTributacao.Name = "grpModeloTributacao";
            this.txtCodModelo.Name = "txtCodModelo";
            this.btnBuscaModelo.Name = "btnBuscaModelo";
            this.lblModeloTributacao.Name = "lblModeloTributacao";
            Poe(tbGeneral, label1, 10, 3, 0, "Código:");
            Poe(tbGeneral, label6, 450, 3, 0, "Cadastro:");
            Poe(tbGeneral, lblDtCadastro, 530, 3, 0, null);
            Poe(tbGeneral, label12, 450, 20, 0, "Alteração:");
            Poe(tbGeneral, lblDtAlteracao, 530, 20, 0, null);
            Poe(tbGeneral, label2, 10, 57, 0, "Código de barras:");
            Poe(tbGeneral, txtCodBarra, 10, 73, 320, null);
            Poe(tbGeneral, btnIncluir, 370, 72, 80, "Incluir");
            Poe(tbGeneral, label3, 10, 100, 0, "Descrição:");
            Poe(tbGeneral, txtDescricao, 10, 116, 460, null);
            Poe(tbGeneral, label4, 480, 100, 0, "Descrição PDV:");
            Poe(tbGeneral, txtDescrPDV, 480, 116, 245, null);
            Poe(tbGeneral, label5, 587, 127, 0, "Cód. fabricante:");

            pnlGenGrupo.Location = new Point(9, 365);
            pnlGenGrupo.Size = new Size(375, 95);
            Poe(pnlGenGrupo, label9, 0, 5, 0, "Gênero:");
            Poe(pnlGenGrupo, txtGenero, 60, 2, 50, null);
            Poe(pnlGenGrupo, btnGenero, 112, 1, 24, "...");
            Poe(pnlGenGrupo, lblGenero, 140, 5, 200, "");
            Poe(pnlGenGrupo, btnAddGenero, 345, 1, 24, "+");
            Poe(pnlGenGrupo, label10, 0, 35, 0, "Grupo:");
            Poe(pnlGenGrupo, txtGrupo, 60, 32, 50, null);
            Poe(pnlGenGrupo, btnGrupo, 112, 31, 24, "...");
            Poe(pnlGenGrupo, lblGrupo, 140, 35, 200, "");
            Poe(pnlGenGrupo, btnAddGrupo, 345, 31, 24, "+");
            Poe(pnlGenGrupo, label11, 0, 65, 0, "Subgrupo:");
            Poe(pnlGenGrupo, txtSubGrupo, 60, 62, 50, null);
            Poe(pnlGenGrupo, btnSubGrupo, 112, 61, 24, "...");
            Poe(pnlGenGrupo, lblSubGrupo, 140, 65, 200, "");
            Poe(pnlGenGrupo, btnAddSubGrupo, 345, 61, 24, "+");

            grpValores.Location = new Point(390, 217);
            grpValores.Size = new Size(340, 145);
            grpValores.Text = "Valores";
            Poe(grpValores, label16, 8, 20, 0, "Preço entrada:");
            Poe(grpValores, txtPrecoEntrada, 95, 17, 80, null);
            Poe(grpValores, label17, 8, 45, 0, "Preço custo:");
            Poe(grpValores, txtPrecoCusto, 95, 42, 80, null);
            Poe(grpValores, label18, 8, 70, 0, "Margem param.:");
            Poe(grpValores, txtMargParam, 95, 67, 80, null);
            Poe(grpValores, label19, 8, 95, 0, "Margem bruta:");
            Poe(grpValores, txtMargBruta, 95, 92, 80, null);
            Poe(grpValores, label20, 180, 20, 0, "Preço venda:");
            Poe(grpValores, txtPrecoVenda, 255, 17, 80, null);
            Poe(grpValores, label21, 180, 45, 0, "Preço médio:");
            Poe(grpValores, txtPrecoMedio, 255, 42, 80, null);
            Poe(grpValores, label82, 180, 70, 0, "Preço/un. med.:");
            Poe(grpValores, txtPrecoPorUnidadeMedida, 255, 67, 80, null);
            Poe(grpValores, lblMargemBruta, 180, 95, 150, "");

            grpOpcoes.Location = new Point(390, 365);
            grpOpcoes.Size = new Size(340, 95);
            grpOpcoes.Text = "Opções";
            CheckBox[] opcoes = { chkPesavel, chkPegarPeso, chkImprimirEtq, chkInativo, cbGrade, chkComissao, chkImpItensComposicao, chkSeparaUnidades, chkExigeIdentificacaoCli, chkPedeReceita, chkPedeNumSerie };
            string[] textos = { "Pesável", "Pegar peso", "Imprimir etiqueta", "Inativo", "Grade", "Comissão", "Imp. itens composição", "Separa unidades", "Exige ident. cliente", "Pede receita", "Pede nº série" };
            for (int i = 0; i < opcoes.Length; i++)
                Poe(grpOpcoes, opcoes[i], 8 + 110 * (i % 3), 15 + 19 * (i / 3), 108, textos[i]);

            Poe(tbGeneral, label22, 9, 465, 0, "Obs.:");
            Poe(tbGeneral, txtObs, 50, 462, 570, null);
            tbGeneral.Controls.AddRange(new Control[] { pnlGenGrupo, grpValores, grpOpcoes });

            Poe(tbLocalizacao, label37, 10, 15, 0, "Corredor:");
            Poe(tbLocalizacao, txtCorredor, 80, 12, 200, null);

            grpCodAlternativo.Location = new Point(6, 6);
            grpCodAlternativo.Size = new Size(715, 420);
            grpCodAlternativo.Text = "Códigos alternativos";
            Poe(grpCodAlternativo, label38, 10, 25, 0, "Código:");
            Poe(grpCodAlternativo, txtCodAlternativo, 70, 22, 200, null);
            Poe(grpCodAlternativo, btnAdicionarAlternativo, 280, 21, 75, "Adicionar");
            Poe(grpCodAlternativo, btnRemoverAlternativo, 360, 21, 75, "Remover");
            lstAlter.Location = new Point(10, 55);
            lstAlter.Size = new Size(690, 350);
            grpCodAlternativo.Controls.Add(lstAlter);
            tbAlternativo.Controls.Add(grpCodAlternativo);

            Poe(tbFornecedor, label23, 10, 10, 0, "Fornecedores:");
            lstFornecedor.Location = new Point(10, 30);
            lstFornecedor.Size = new Size(600, 380);
            tbFornecedor.Controls.Add(lstFornecedor);
            Poe(tbFornecedor, btnAdicionarFornecedor, 620, 30, 90, "Adicionar");
            Poe(tbFornecedor, btnRemoverFornecedor, 620, 60, 90, "Remover");

            Poe(tbEmbalagemCompos, label51, 10, 360, 0, "Desc. %:");
            Poe(tbEmbalagemCompos, txtDescPerc, 70, 357, 60, null);
            Poe(tbEmbalagemCompos, label52, 140, 360, 0, "Desc. R$:");
            Poe(tbEmbalagemCompos, txtDesc, 200, 357, 60, null);
            tbEmbalagemCompos.Controls.AddRange(new Control[] { lstEmbalagem, label39, txtQuantidade, btnAdicionarEmbComp, label40, lblCustoTotal, label42, lblTotalVenda, label44 });

            Poe(grpModeloTributacao, txtCodModelo, 10, 18, 50, null);
            Poe(grpModeloTributacao, btnBuscaModelo, 62, 17, 24, "...");
            Poe(grpModeloTributacao, lblModeloTributacao, 90, 21, 300, "");

            this.txtGenero.KeyDown += new KeyEventHandler(this.txtGenero_KeyDown);
            this.txtGenero.Leave += new EventHandler(this.txtGenero_Leave);
            this.txtGenero.TextChanged += new EventHandler(this.txtGenero_TextChanged);
            this.btnGenero.Click += new EventHandler(this.btnGenero_Click);
            this.txtGrupo.KeyDown += new KeyEventHandler(this.txtGrupo_KeyDown);
            this.txtGrupo.Leave += new EventHandler(this.txtGrupo_Leave);
            this.txtGrupo.TextChanged += new EventHandler(this.txtGrupo_TextChanged);
            this.btnGrupo.Click += new EventHandler(this.btnGrupo_Click);
            this.txtSubGrupo.KeyDown += new KeyEventHandler(this.txtSubGrupo_KeyDown);
            this.txtSubGrupo.Leave += new EventHandler(this.txtSubGrupo_Leave);
            this.txtSubGrupo.TextChanged += new EventHandler(this.txtSubGrupo_TextChanged);
            this.btnSubGrupo.Click += new EventHandler(this.btnSubGrupo_Click);
            this.txtCodModelo.KeyDown += new KeyEventHandler(this.txtCodModelo_KeyDown);
            this.txtCodModelo.Leave += new EventHandler(this.txtCodModelo_Leave);
            this.txtCodModelo.TextChanged += new EventHandler(this.txtCodModelo_TextChanged);
            this.btnBuscaModelo.Click += new EventHandler(this.btnBuscaModelo_Click);

            // Specifications group, the COFINS side of the PIS/COFINS tab (as the PIS side) and the tab pages' names.
            CheckBox[] espec = { chkServico, chkEmbalagem, chkComposicao, chkCombustivel, chkCelular };
            string[] especTextos = { "Serviço", "Embalagem", "Composição", "Combustível", "Celular" };
            for (int i = 0; i < espec.Length; i++)
            {
                espec[i].Name = espec[i] == chkServico ? "chkServico" : espec[i] == chkEmbalagem ? "chkEmbalagem" : espec[i] == chkComposicao ? "chkComposicao" : espec[i] == chkCombustivel ? "chkCombustivel" : "chkCelular";
                espec[i].Location = new Point(8, 18 + 24 * i);
                espec[i].Width = 110;
                espec[i].Text = especTextos[i];
            }
            this.label60.Name = "label60";
            this.label60.Text = "Código:";
            this.label60.Location = new Point(10, 20);
            this.label60.AutoSize = true;
            this.txtCofins.Name = "txtCofins";
            this.txtCofins.Location = new Point(70, 17);
            this.txtCofins.Size = new Size(39, 20);
            this.btnCofins.Name = "btnCofins";
            this.btnCofins.Location = new Point(112, 14);
            this.btnCofins.Size = new Size(26, 23);
            this.btnCofins.Text = "...";
            this.lblCofins.Name = "lblCofins";
            this.lblCofins.Location = new Point(70, 40);
            this.lblCofins.Size = new Size(261, 18);
            this.lblDescBaseCalcCredCofins.Name = "lblDescBaseCalcCredCofins";
            this.lblDescBaseCalcCredCofins.Location = new Point(64, 94);
            this.lblDescBaseCalcCredCofins.Size = new Size(261, 18);
            this.txtIdTipoCredApurCofins.Name = "txtIdTipoCredApurCofins";
            this.txtIdTipoCredApurCofins.Location = new Point(64, 119);
            this.txtIdTipoCredApurCofins.Size = new Size(39, 20);
            this.lblDescTipoCredApurCofins.Name = "lblDescTipoCredApurCofins";
            this.lblDescTipoCredApurCofins.Location = new Point(64, 142);
            this.lblDescTipoCredApurCofins.Size = new Size(261, 18);
            this.txtPrecoPorUnidadeMedida.Name = "txtPrecoPorUnidadeMedida";
            this.tbAlternativo.Name = "tbAlternativo";
            this.tbAlternativo.Text = "Cód. alternativo";
            this.tbEmbalagemCompos.Name = "tbEmbalagemCompos";
            this.tbEmbalagemCompos.Text = "Embalagem/Composição";
            this.tbFornecedor.Name = "tbFornecedor";
            this.tbFornecedor.Text = "Fornecedores";
            this.tbLocalizacao.Name = "tbLocalizacao";
            this.tbLocalizacao.Text = "Localização";

            this.btnAddGenero.Click += new EventHandler(this.btnAddGenero_Click);
            this.btnAddGrupo.Click += new EventHandler(this.btnAddGrupo_Click);
            this.btnAddSubGrupo.Click += new EventHandler(this.btnAddSubGrupo_Click);
            this.btnIncluir.Click += new EventHandler(this.btnIncluir_Click);
            this.btnAdicionarAlternativo.Click += new EventHandler(this.btnAdicionarAlternativo_Click);
            this.btnRemoverAlternativo.Click += new EventHandler(this.btnRemoverAlternativo_Click);
            this.btnAdicionarFornecedor.Click += new EventHandler(this.btnAdicionarFornecedor_Click);
            this.btnRemoverFornecedor.Click += new EventHandler(this.btnRemoverFornecedor_Click);
            this.lstFornecedor.DoubleClick += new EventHandler(this.lstFornecedores_DoubleClick);
            this.btnCofins.Click += new EventHandler(this.btnCofins_Click);
            this.txtIdTipoCredApurCofins.KeyDown += new KeyEventHandler(this.txtIdTipoCredApurCofins_KeyDown);
            this.txtIdTipoCredApurCofins.Leave += new EventHandler(this.txtIdTipoCredApurCofins_Leave);
            this.txtIdTipoCredApurCofins.TextChanged += new EventHandler(this.txtIdTipoCredApurCofins_TextChanged);
            this.chkInativo.CheckedChanged += new EventHandler(this.chkInativo_CheckedChanged);
            this.txtCodBarra.Leave += new EventHandler(this.txtCodBarra_Leave);
        }

        private void txtGenero_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.Genero, false);
        }

        private void txtGenero_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.Genero, false);
        }

        private void txtGenero_TextChanged(object sender, EventArgs e)
        {
            lblGenero.Text = "";
        }

        private void btnGenero_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.Genero, true);
        }

        private void txtGrupo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.Grupo, false);
        }

        private void txtGrupo_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.Grupo, false);
        }

        private void txtGrupo_TextChanged(object sender, EventArgs e)
        {
            lblGrupo.Text = "";
        }

        private void btnGrupo_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.Grupo, true);
        }

        private void txtSubGrupo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.SubGrupo, false);
        }

        private void txtSubGrupo_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.SubGrupo, false);
        }

        private void txtSubGrupo_TextChanged(object sender, EventArgs e)
        {
            lblSubGrupo.Text = "";
        }

        private void btnSubGrupo_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.SubGrupo, true);
        }

        private void txtCodModelo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.ModeloTributacao, false);
        }

        private void txtCodModelo_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.ModeloTributacao, false);
        }

        private void txtCodModelo_TextChanged(object sender, EventArgs e)
        {
            lblModeloTributacao.Text = "";
        }

        private void btnBuscaModelo_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.ModeloTributacao, true);
        }
    }
}
