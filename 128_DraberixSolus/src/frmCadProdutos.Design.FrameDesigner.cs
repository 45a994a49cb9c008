/*
 * Sets properties on the product form's remote-printing, specification, promotion, lot/validity
 * and auxiliary-item controls, wires their click and key handlers, then calls ResumeLayout,
 * PerformLayout and EndInit on the form's containers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Draberix.Models;
using System.Windows.Forms;
using System.Drawing;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Functions;
using Draberix.Functions.DataBase;
using Draberix.Params;
using Draberix.Params.ClassesEspeciais;
using Draberix.Params.Interfaces;
using Draberix.Params.Seguranca;
using Draberix.Sql_Assistant;
using Draberix.Sql_Assistant.ClassesEspeciais;
using Draberix.Solus.Data;
using Draberix.Solus.Entity;
using static Draberix.Solus.FindProd;
using Draberix.Solus.Requirements;
using Draberix.Solus.Comanda;
using Draberix.Solus.MovEstoque;
using Draberix.Solus.SinalPlaca;
using Draberix.Solus.Modulos.CAD.Produto;
using Draberix.Solus.EFD.PisCofins;
using Draberix.Security;
using Cmc7;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Report;
using Draberix.Help;
using System.Resources;

namespace Draberix.Solus
{
    public partial class frmCadProdutos : mdlBaseEdit
    {
        #region Component Designer generated code

        /// <summary>
        /// Each SetChildIndex call to 0 moves that control to the front, so btnHelpSped ends up
        /// frontmost, ahead of tcEdit and the confirm and cancel buttons.
        /// </summary>
        private void InitializeComponentPart6()
        {
            var resources = new ComponentResourceManager(typeof(frmCadProdutos));
            // 
            // colOrigem
            // 
            this.colOrigem.ReadOnly = true;
            this.colOrigem.Resizable = DataGridViewTriState.False;
            this.colOrigem.Width = 150;
            // 
            // cmbImpRemota
            // 
            this.cmbImpRemota.DataPropertyName = "IdImpressora";
            this.cmbImpRemota.HeaderText = "Impressora";
            this.cmbImpRemota.MaxDropDownItems = 30;
            this.cmbImpRemota.Name = "cmbImpRemota";
            this.cmbImpRemota.Resizable = DataGridViewTriState.False;
            this.cmbImpRemota.Width = 150;
            this.btnRemoverTodasOrigensImp.ImageAlign = ContentAlignment.MiddleRight;
            this.btnRemoverTodasOrigensImp.Location = new System.Drawing.Point(331, 91);
            this.btnRemoverTodasOrigensImp.Name = "btnRemoverTodasOrigensImp";
            this.btnRemoverTodasOrigensImp.Size = new System.Drawing.Size(116, 23);
            this.btnRemoverTodasOrigensImp.TabIndex = 5;
            this.btnRemoverTodasOrigensImp.Text = "Remover Todos";
            this.btnRemoverTodasOrigensImp.TextAlign = ContentAlignment.MiddleLeft;
            this.btnRemoverTodasOrigensImp.UseVisualStyleBackColor = true;
            this.btnRemoverTodasOrigensImp.Click += new EventHandler(this.btnRemoverTodasOrigensImp_Click);
            this.cmbOrigemImp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbOrigemImp.FormattingEnabled = true;
            this.cmbOrigemImp.Location = new System.Drawing.Point(18, 35);
            this.cmbOrigemImp.Name = "cmbOrigemImp";
            this.cmbOrigemImp.SelectedColor = SystemColors.Info;
            this.cmbOrigemImp.Size = new System.Drawing.Size(185, 21);
            this.cmbOrigemImp.TabIndex = 1;
            this.cmbOrigemImp.UnSelectedColor = SystemColors.Window;
            this.btnAdicionarOrigem.ImageAlign = ContentAlignment.MiddleRight;
            this.btnAdicionarOrigem.Location = new System.Drawing.Point(209, 35);
            this.btnAdicionarOrigem.Name = "btnAdicionarOrigem";
            this.btnAdicionarOrigem.Size = new System.Drawing.Size(116, 23);
            this.btnAdicionarOrigem.TabIndex = 2;
            this.btnAdicionarOrigem.Text = "Adicionar";
            this.btnAdicionarOrigem.TextAlign = ContentAlignment.MiddleLeft;
            this.btnAdicionarOrigem.UseVisualStyleBackColor = true;
            this.btnAdicionarOrigem.Click += new EventHandler(this.btnAdicionarOrigem_Click);
            this.btnRemoverOrigensImp.ImageAlign = ContentAlignment.MiddleRight;
            this.btnRemoverOrigensImp.Location = new System.Drawing.Point(331, 62);
            this.btnRemoverOrigensImp.Name = "btnRemoverOrigensImp";
            this.btnRemoverOrigensImp.Size = new System.Drawing.Size(116, 23);
            this.btnRemoverOrigensImp.TabIndex = 4;
            this.btnRemoverOrigensImp.Text = "Remover";
            this.btnRemoverOrigensImp.TextAlign = ContentAlignment.MiddleLeft;
            this.btnRemoverOrigensImp.UseVisualStyleBackColor = true;
            this.btnRemoverOrigensImp.Click += new EventHandler(this.btnRemoverOrigensImp_Click);
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(129, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Origem (Local Impressão):";
            // 
            // txtCodFabr
            // 
            this.txtCodFabr.AsDateTime = new DateTime(2021, 10, 19, 1, 19, 38, 891);
            this.txtCodFabr.AsDecimal = 0m;
            this.txtCodFabr.DestacaValorNegativo = false;
            this.txtCodFabr.Location = new System.Drawing.Point(587, 143);
            this.txtCodFabr.MaxLength = 20;
            this.txtCodFabr.Name = "txtCodFabr";
            this.txtCodFabr.SelectedColor = SystemColors.Info;
            this.txtCodFabr.Size = new System.Drawing.Size(138, 20);
            this.txtCodFabr.TabIndex = 22;
            this.txtCodFabr.UnSelectedColor = SystemColors.Window;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkServico);
            this.groupBox1.Controls.Add(this.chkCelular);
            this.groupBox1.Controls.Add(this.chkEmbalagem);
            this.groupBox1.Controls.Add(this.chkComposicao);
            this.groupBox1.Controls.Add(this.chkCombustivel);
            this.groupBox1.Location = new System.Drawing.Point(257, 217);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(127, 145);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Especificações";
            // 
            // lblIdPromo
            // 
            this.lblIdPromo.Location = new System.Drawing.Point(393, 446);
            this.lblIdPromo.Name = "lblIdPromo";
            this.lblIdPromo.Size = new System.Drawing.Size(80, 13);
            this.lblIdPromo.TabIndex = 24;
            this.lblIdPromo.Text = "IdPromo";
            this.lblIdPromo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblVctoPromo
            // 
            this.lblVctoPromo.Location = new System.Drawing.Point(479, 446);
            this.lblVctoPromo.Name = "lblVctoPromo";
            this.lblVctoPromo.Size = new System.Drawing.Size(145, 13);
            this.lblVctoPromo.TabIndex = 25;
            this.lblVctoPromo.Text = "VctoPromo";
            this.lblVctoPromo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblPrecoPromo
            // 
            this.lblPrecoPromo.Location = new System.Drawing.Point(630, 446);
            this.lblPrecoPromo.Name = "lblPrecoPromo";
            this.lblPrecoPromo.Size = new System.Drawing.Size(101, 28);
            this.lblPrecoPromo.TabIndex = 26;
            this.lblPrecoPromo.Text = "PreçoPromo";
            this.lblPrecoPromo.TextAlign = ContentAlignment.TopRight;
            // 
            // btnCodBarra
            // 
            this.btnCodBarra.Image = (Image)resources.GetObject("btnCodBarra.Image");
            this.btnCodBarra.Location = new System.Drawing.Point(337, 72);
            this.btnCodBarra.Name = "btnCodBarra";
            this.btnCodBarra.Size = new System.Drawing.Size(27, 23);
            this.btnCodBarra.TabIndex = 1;
            this.btnCodBarra.UseVisualStyleBackColor = true;
            this.btnCodBarra.Click += new EventHandler(this.btnCodBarra_Click);
            // 
            // btnHelpSped
            // 
            this.btnHelpSped.BackgroundImage = Draberix.Solus.Properties.Resources.sped;
            this.btnHelpSped.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnHelpSped.FlatAppearance.BorderSize = 0;
            this.btnHelpSped.FlatStyle = FlatStyle.Flat;
            this.btnHelpSped.Location = new System.Drawing.Point(7, 546);
            this.btnHelpSped.Name = "btnHelpSped";
            this.btnHelpSped.Size = new System.Drawing.Size(57, 23);
            this.btnHelpSped.TabIndex = 12;
            this.btnHelpSped.UseVisualStyleBackColor = true;
            this.btnHelpSped.Click += new EventHandler(this.btnHelpSped_Click);
            // 
            // tabValidade
            // 
            this.tabValidade.Controls.Add(this.label75);
            this.tabValidade.Location = new System.Drawing.Point(4, 40);
            this.tabValidade.Name = "tabValidade";
            this.tabValidade.Padding = new Padding(3);
            this.tabValidade.Size = new System.Drawing.Size(733, 491);
            this.tabValidade.TabIndex = 15;
            this.tabValidade.Text = "Lote/Validade";
            this.tabValidade.UseVisualStyleBackColor = true;
            // 
            // label75
            // 
            this.label75.Dock = DockStyle.Fill;
            this.label75.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label75.Location = new System.Drawing.Point(3, 3);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(727, 485);
            this.label75.TabIndex = 0;
            this.label75.Text = "Controle de usuário adicionado dinamicamente ao carregar o formulário";
            this.label75.TextAlign = ContentAlignment.MiddleCenter;
            this.label75.Visible = false;
            // 
            // talsatorAccessClient
            // 
            this.talsatorAccessClient.FormTitle = "PARENT";
            this.talsatorAccessClient.ObjectList = (ArrayList)resources.GetObject("talsatorAccessClient.ObjectList");
            // 
            // tabAuxiliares
            // 
            this.tabAuxiliares.Controls.Add(this.btnAdicionarProdutoAuxiliar);
            this.tabAuxiliares.Controls.Add(this.btnRemoverProdutoAuxiliar);
            this.tabAuxiliares.Controls.Add(this.txtQuantidadeProdutoAuxiliar);
            this.tabAuxiliares.Controls.Add(this.label90);
            this.tabAuxiliares.Controls.Add(this.lstAuxiliares);
            this.tabAuxiliares.Location = new System.Drawing.Point(4, 40);
            this.tabAuxiliares.Name = "tabAuxiliares";
            this.tabAuxiliares.Padding = new Padding(3);
            this.tabAuxiliares.Size = new System.Drawing.Size(733, 491);
            this.tabAuxiliares.TabIndex = 16;
            this.tabAuxiliares.Text = "Itens Auxiliares";
            this.tabAuxiliares.UseVisualStyleBackColor = true;
            // 
            // btnAdicionarProdutoAuxiliar
            // 
            this.btnAdicionarProdutoAuxiliar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAdicionarProdutoAuxiliar.Location = new System.Drawing.Point(399, 80);
            this.btnAdicionarProdutoAuxiliar.Name = "btnAdicionarProdutoAuxiliar";
            this.btnAdicionarProdutoAuxiliar.Size = new System.Drawing.Size(98, 23);
            this.btnAdicionarProdutoAuxiliar.TabIndex = 15;
            this.btnAdicionarProdutoAuxiliar.Text = "Adicionar F9";
            this.btnAdicionarProdutoAuxiliar.UseVisualStyleBackColor = true;
            this.btnAdicionarProdutoAuxiliar.Click += new EventHandler(this.btnAdicionarProdutoAuxiliar_Click);
            // 
            // btnRemoverProdutoAuxiliar
            // 
            this.btnRemoverProdutoAuxiliar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRemoverProdutoAuxiliar.Location = new System.Drawing.Point(503, 80);
            this.btnRemoverProdutoAuxiliar.Name = "btnRemoverProdutoAuxiliar";
            this.btnRemoverProdutoAuxiliar.Size = new System.Drawing.Size(95, 23);
            this.btnRemoverProdutoAuxiliar.TabIndex = 23;
            this.btnRemoverProdutoAuxiliar.Text = "Remover F10";
            this.btnRemoverProdutoAuxiliar.UseVisualStyleBackColor = true;
            this.btnRemoverProdutoAuxiliar.Click += new EventHandler(this.btnRemoverProdutoAuxiliar_Click);
            // 
            // txtQuantidadeProdutoAuxiliar
            // 
            this.txtQuantidadeProdutoAuxiliar.AmountOfDecimals = 4;
            this.txtQuantidadeProdutoAuxiliar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtQuantidadeProdutoAuxiliar.AsDateTime = new DateTime(2021, 10, 19, 1, 19, 40, 502);
            this.txtQuantidadeProdutoAuxiliar.AsDecimal = 0.0000m;
            this.txtQuantidadeProdutoAuxiliar.AutoSelectNextControl = false;
            this.txtQuantidadeProdutoAuxiliar.AutoTypeValue = enmAutoTypeValue.Zeros;
            this.txtQuantidadeProdutoAuxiliar.DestacaValorNegativo = false;
            this.txtQuantidadeProdutoAuxiliar.ForeColor = Color.Black;
            this.txtQuantidadeProdutoAuxiliar.Location = new System.Drawing.Point(94, 79);
            this.txtQuantidadeProdutoAuxiliar.Name = "txtQuantidadeProdutoAuxiliar";
            this.txtQuantidadeProdutoAuxiliar.SelectedColor = SystemColors.Info;
            this.txtQuantidadeProdutoAuxiliar.Size = new System.Drawing.Size(80, 20);
            this.txtQuantidadeProdutoAuxiliar.TabIndex = 18;
            this.txtQuantidadeProdutoAuxiliar.Text = "0,0000";
            this.txtQuantidadeProdutoAuxiliar.TextAlign = HorizontalAlignment.Right;
            this.txtQuantidadeProdutoAuxiliar.UnSelectedColor = SystemColors.Window;
            this.txtQuantidadeProdutoAuxiliar.KeyDown += new KeyEventHandler(this.txtQuantidadeProdutoAuxiliar_KeyDown);
            this.txtQuantidadeProdutoAuxiliar.Leave += new EventHandler(this.txtQuantidadeProdutoAuxiliar_Leave);
            // 
            // label90
            // 
            this.label90.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(15, 85);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(65, 13);
            this.label90.TabIndex = 17;
            this.label90.Text = "Quantidade:";
            // 
            // lstAuxiliares
            // 
            this.lstAuxiliares.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstAuxiliares.FullRowSelect = true;
            this.lstAuxiliares.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lstAuxiliares.HideSelection = false;
            this.lstAuxiliares.ItemAlternateBackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.lstAuxiliares.ItemBackColor = System.Drawing.Color.FromArgb(190, 205, 213);
            this.lstAuxiliares.Location = new System.Drawing.Point(18, 43);
            this.lstAuxiliares.Name = "lstAuxiliares";
            this.lstAuxiliares.OwnerDraw = true;
            this.lstAuxiliares.Size = new System.Drawing.Size(580, 30);
            this.lstAuxiliares.TabIndex = 16;
            this.lstAuxiliares.UseCompatibleStateImageBehavior = false;
            // 
            // frmCadProdutos
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(756, 575);
            this.Controls.Add(this.btnHelpSped);
            this.KeyPreview = true;
            this.Margin = new Padding(9, 7, 9, 7);
            this.Name = "frmCadProdutos";
            this.Text = "Cadastro de Produto";
            this.Load += new EventHandler(this.frmCadProdutos_Load);
            this.KeyDown += new KeyEventHandler(this.frmCadProdutos_KeyDown);
            Controls.SetChildIndex(tcEdit, 0);
            Controls.SetChildIndex(btnCancelar, 0);
            Controls.SetChildIndex(btnConfirmar, 0);
            Controls.SetChildIndex(btnHelpSped, 0);
            tbGeneral.ResumeLayout(false);
            tbGeneral.PerformLayout();
            tcEdit.ResumeLayout(false);
            tbBalancas.ResumeLayout(false);
            tbBalancas.PerformLayout();
            tbInfoComp.ResumeLayout(false);
            tbInfoComp.PerformLayout();
            grpInfoCompl.ResumeLayout(false);
            grpInfoCompl.PerformLayout();
            grpFechamentoCego.ResumeLayout(false);
            grpFechamentoCego.PerformLayout();
            pnlTipoFechamento.ResumeLayout(false);
            pnlTipoFechamento.PerformLayout();
            grpTipoFechamento.ResumeLayout(false);
            grpTipoFechamento.PerformLayout();
            tbEstoque.ResumeLayout(false);
            tbEstoque.PerformLayout();
            grpEstoqueAtual.ResumeLayout(false);
            pnClienteEstoque.ResumeLayout(false);
            pnEstoqueAtualBotoes.ResumeLayout(false);
            pnEstoqueAtualBotoes.PerformLayout();
            tbTributacao.ResumeLayout(false);
            tabImpostos.ResumeLayout(false);
            tabTribGeral.ResumeLayout(false);
            panel1.ResumeLayout(false);
            grpBeneficioFiscal.ResumeLayout(false);
            grpBeneficioFiscal.PerformLayout();
            grpIndProducaoEscalaRelevante.ResumeLayout(false);
            grpIndProducaoEscalaRelevante.PerformLayout();
            grpCEST.ResumeLayout(false);
            grpCEST.PerformLayout();
            grpCfop.ResumeLayout(false);
            grpCfop.PerformLayout();
            grpNcm.ResumeLayout(false);
            grpNcm.PerformLayout();
            grpAliquota.ResumeLayout(false);
            grpAliquota.PerformLayout();
            tabTribICMS.ResumeLayout(false);
            pnlTributacao.ResumeLayout(false);
            pnlTributacao.PerformLayout();
            gbST.ResumeLayout(false);
            gbST.PerformLayout();
            grpICMS.ResumeLayout(false);
            grpICMS.PerformLayout();
            tabTribPISCOFINS.ResumeLayout(false);
            pnlPISCOFINS.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            this.grpModeloTributacao.ResumeLayout(false);
            this.grpModeloTributacao.PerformLayout();
            pnlGenGrupo.ResumeLayout(false);
            pnlGenGrupo.PerformLayout();
            grpValores.ResumeLayout(false);
            grpValores.PerformLayout();
            grpOpcoes.ResumeLayout(false);
            grpOpcoes.PerformLayout();
            tbLocalizacao.ResumeLayout(false);
            tbLocalizacao.PerformLayout();
            tbAlternativo.ResumeLayout(false);
            grpCodAlternativo.ResumeLayout(false);
            grpCodAlternativo.PerformLayout();
            tbFornecedor.ResumeLayout(false);
            tbFornecedor.PerformLayout();
            tbEmbalagemCompos.ResumeLayout(false);
            tbEmbalagemCompos.PerformLayout();
            tbInfoTecnica.ResumeLayout(false);
            grpDescricaoTecnica.ResumeLayout(false);
            grpDescricaoTecnica.PerformLayout();
            groupBox8.ResumeLayout(false);
            groupBox8.PerformLayout();
            grpDimensoes.ResumeLayout(false);
            grpDimensoes.PerformLayout();
            grpGarantia.ResumeLayout(false);
            grpGarantia.PerformLayout();
            tbItensAcess.ResumeLayout(false);
            grpTipoProduto.ResumeLayout(false);
            grpTipoProduto.PerformLayout();
            tbWeb.ResumeLayout(false);
            tbWeb.PerformLayout();
            tbImagens.ResumeLayout(false);
            pnPreviewImage.ResumeLayout(false);
            ((ISupportInitialize)previewImage).EndInit();
            grpImagensSelecionadas.ResumeLayout(false);
            pnBotoes.ResumeLayout(false);
            grpImagensProduto.ResumeLayout(false);
            ((ISupportInitialize)picCarregando).EndInit();
            tbItensSimilares.ResumeLayout(false);
            pnlUnidade.ResumeLayout(false);
            pnlUnidade.PerformLayout();
            this.tabImpressaoRemota.ResumeLayout(false);
            this.tabImpressaoRemota.PerformLayout();
            this.gbSetorKds.ResumeLayout(false);
            this.gbSetorKds.PerformLayout();
            this.grpImpSimples.ResumeLayout(false);
            this.grpImpSimples.PerformLayout();
            this.grpImpMultipla.ResumeLayout(false);
            this.grpImpMultipla.PerformLayout();
            ((ISupportInitialize)this.gridViewImpRemota).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            tabValidade.ResumeLayout(false);
            tabAuxiliares.ResumeLayout(false);
            tabAuxiliares.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
