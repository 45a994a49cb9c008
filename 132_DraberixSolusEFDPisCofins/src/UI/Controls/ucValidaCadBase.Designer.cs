namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
	partial class ucValidaCadBase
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
			this.prgValidacao = new System.Windows.Forms.ProgressBar();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblValidando = new System.Windows.Forms.Label();
			this.btnIniciar = new System.Windows.Forms.Button();
			this.btnRelatorio = new System.Windows.Forms.Button();
			this.grpCadastros = new System.Windows.Forms.GroupBox();
			this.chkCfop = new System.Windows.Forms.CheckBox();
			this.chkProduto = new System.Windows.Forms.CheckBox();
			this.chkFornecedor = new System.Windows.Forms.CheckBox();
			this.chkCliente = new System.Windows.Forms.CheckBox();
			this.grpResultado = new System.Windows.Forms.GroupBox();
			this.lblQntEmpresa = new System.Windows.Forms.Label();
			this.lblEmp = new System.Windows.Forms.Label();
			this.lblQntCfop = new System.Windows.Forms.Label();
			this.lblCFOP = new System.Windows.Forms.Label();
			this.lblQntProd = new System.Windows.Forms.Label();
			this.lblQntForn = new System.Windows.Forms.Label();
			this.lblQntCli = new System.Windows.Forms.Label();
			this.lblProdutos = new System.Windows.Forms.Label();
			this.lblFornecedor = new System.Windows.Forms.Label();
			this.lblCliente = new System.Windows.Forms.Label();
			this.lblItem = new System.Windows.Forms.Label();
			this.prgItem = new System.Windows.Forms.ProgressBar();
			this.lblQntItem = new System.Windows.Forms.Label();
			this.btnSair = new System.Windows.Forms.Button();
			this.chkInativo = new System.Windows.Forms.CheckBox();
			this.grpCadastros.SuspendLayout();
			this.grpResultado.SuspendLayout();
			this.SuspendLayout();
			// 
			// prgValidacao
			// 
			this.prgValidacao.Location = new System.Drawing.Point(4, 74);
			this.prgValidacao.Name = "prgValidacao";
			this.prgValidacao.Size = new System.Drawing.Size(402, 23);
			this.prgValidacao.TabIndex = 0;
			// 
			// lblStatus
			// 
			this.lblStatus.AutoSize = true;
			this.lblStatus.Location = new System.Drawing.Point(376, 58);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(30, 13);
			this.lblStatus.TabIndex = 1;
			this.lblStatus.Text = "0 / 0";
			// 
			// lblValidando
			// 
			this.lblValidando.AutoSize = true;
			this.lblValidando.Location = new System.Drawing.Point(8, 58);
			this.lblValidando.Name = "lblValidando";
			this.lblValidando.Size = new System.Drawing.Size(35, 13);
			this.lblValidando.TabIndex = 3;
			this.lblValidando.Text = "label1";
			// 
			// btnIniciar
			// 
			this.btnIniciar.Location = new System.Drawing.Point(331, 158);
			this.btnIniciar.Name = "btnIniciar";
			this.btnIniciar.Size = new System.Drawing.Size(75, 23);
			this.btnIniciar.TabIndex = 7;
			this.btnIniciar.Text = "Iniciar";
			this.btnIniciar.UseVisualStyleBackColor = true;
			this.btnIniciar.Click += new System.EventHandler(this.btnIniciar_Click);
			// 
			// btnRelatorio
			// 
			this.btnRelatorio.Location = new System.Drawing.Point(157, 320);
			this.btnRelatorio.Name = "btnRelatorio";
			this.btnRelatorio.Size = new System.Drawing.Size(102, 23);
			this.btnRelatorio.TabIndex = 8;
			this.btnRelatorio.Text = "Exibir Relatório";
			this.btnRelatorio.UseVisualStyleBackColor = true;
			this.btnRelatorio.Visible = false;
			this.btnRelatorio.Click += new System.EventHandler(this.btnRelatorio_Click);
			// 
			// grpCadastros
			// 
			this.grpCadastros.Controls.Add(this.chkCfop);
			this.grpCadastros.Controls.Add(this.chkProduto);
			this.grpCadastros.Controls.Add(this.chkFornecedor);
			this.grpCadastros.Controls.Add(this.chkCliente);
			this.grpCadastros.Location = new System.Drawing.Point(4, 4);
			this.grpCadastros.Name = "grpCadastros";
			this.grpCadastros.Size = new System.Drawing.Size(402, 43);
			this.grpCadastros.TabIndex = 9;
			this.grpCadastros.TabStop = false;
			this.grpCadastros.Text = "Cadastro de";
			// 
			// chkCfop
			// 
			this.chkCfop.AutoSize = true;
			this.chkCfop.Location = new System.Drawing.Point(340, 19);
			this.chkCfop.Name = "chkCfop";
			this.chkCfop.Size = new System.Drawing.Size(54, 17);
			this.chkCfop.TabIndex = 3;
			this.chkCfop.Text = "CFOP";
			this.chkCfop.UseVisualStyleBackColor = true;
			// 
			// chkProduto
			// 
			this.chkProduto.AutoSize = true;
			this.chkProduto.Location = new System.Drawing.Point(233, 19);
			this.chkProduto.Name = "chkProduto";
			this.chkProduto.Size = new System.Drawing.Size(63, 17);
			this.chkProduto.TabIndex = 2;
			this.chkProduto.Text = "Produto";
			this.chkProduto.UseVisualStyleBackColor = true;
			// 
			// chkFornecedor
			// 
			this.chkFornecedor.AutoSize = true;
			this.chkFornecedor.Location = new System.Drawing.Point(109, 19);
			this.chkFornecedor.Name = "chkFornecedor";
			this.chkFornecedor.Size = new System.Drawing.Size(80, 17);
			this.chkFornecedor.TabIndex = 1;
			this.chkFornecedor.Text = "Fornecedor";
			this.chkFornecedor.UseVisualStyleBackColor = true;
			// 
			// chkCliente
			// 
			this.chkCliente.AutoSize = true;
			this.chkCliente.Location = new System.Drawing.Point(7, 19);
			this.chkCliente.Name = "chkCliente";
			this.chkCliente.Size = new System.Drawing.Size(58, 17);
			this.chkCliente.TabIndex = 0;
			this.chkCliente.Text = "Cliente";
			this.chkCliente.UseVisualStyleBackColor = true;
			// 
			// grpResultado
			// 
			this.grpResultado.Controls.Add(this.lblQntEmpresa);
			this.grpResultado.Controls.Add(this.lblEmp);
			this.grpResultado.Controls.Add(this.lblQntCfop);
			this.grpResultado.Controls.Add(this.lblCFOP);
			this.grpResultado.Controls.Add(this.lblQntProd);
			this.grpResultado.Controls.Add(this.lblQntForn);
			this.grpResultado.Controls.Add(this.lblQntCli);
			this.grpResultado.Controls.Add(this.lblProdutos);
			this.grpResultado.Controls.Add(this.lblFornecedor);
			this.grpResultado.Controls.Add(this.lblCliente);
			this.grpResultado.Location = new System.Drawing.Point(11, 183);
			this.grpResultado.Name = "grpResultado";
			this.grpResultado.Size = new System.Drawing.Size(395, 131);
			this.grpResultado.TabIndex = 10;
			this.grpResultado.TabStop = false;
			this.grpResultado.Text = "Resultado";
			this.grpResultado.Visible = false;
			// 
			// lblQntEmpresa
			// 
			this.lblQntEmpresa.AutoSize = true;
			this.lblQntEmpresa.Location = new System.Drawing.Point(83, 109);
			this.lblQntEmpresa.Name = "lblQntEmpresa";
			this.lblQntEmpresa.Size = new System.Drawing.Size(40, 13);
			this.lblQntEmpresa.TabIndex = 9;
			this.lblQntEmpresa.Text = "0 Erros";
			// 
			// lblEmp
			// 
			this.lblEmp.AutoSize = true;
			this.lblEmp.Location = new System.Drawing.Point(7, 109);
			this.lblEmp.Name = "lblEmp";
			this.lblEmp.Size = new System.Drawing.Size(51, 13);
			this.lblEmp.TabIndex = 8;
			this.lblEmp.Text = "Empresa:";
			// 
			// lblQntCfop
			// 
			this.lblQntCfop.AutoSize = true;
			this.lblQntCfop.Location = new System.Drawing.Point(83, 88);
			this.lblQntCfop.Name = "lblQntCfop";
			this.lblQntCfop.Size = new System.Drawing.Size(40, 13);
			this.lblQntCfop.TabIndex = 7;
			this.lblQntCfop.Text = "0 Erros";
			// 
			// lblCFOP
			// 
			this.lblCFOP.AutoSize = true;
			this.lblCFOP.Location = new System.Drawing.Point(7, 88);
			this.lblCFOP.Name = "lblCFOP";
			this.lblCFOP.Size = new System.Drawing.Size(38, 13);
			this.lblCFOP.TabIndex = 6;
			this.lblCFOP.Text = "CFOP:";
			// 
			// lblQntProd
			// 
			this.lblQntProd.AutoSize = true;
			this.lblQntProd.Location = new System.Drawing.Point(83, 66);
			this.lblQntProd.Name = "lblQntProd";
			this.lblQntProd.Size = new System.Drawing.Size(40, 13);
			this.lblQntProd.TabIndex = 5;
			this.lblQntProd.Text = "0 Erros";
			// 
			// lblQntForn
			// 
			this.lblQntForn.AutoSize = true;
			this.lblQntForn.Location = new System.Drawing.Point(83, 43);
			this.lblQntForn.Name = "lblQntForn";
			this.lblQntForn.Size = new System.Drawing.Size(35, 13);
			this.lblQntForn.TabIndex = 4;
			this.lblQntForn.Text = "0 Erro";
			// 
			// lblQntCli
			// 
			this.lblQntCli.AutoSize = true;
			this.lblQntCli.Location = new System.Drawing.Point(83, 20);
			this.lblQntCli.Name = "lblQntCli";
			this.lblQntCli.Size = new System.Drawing.Size(40, 13);
			this.lblQntCli.TabIndex = 3;
			this.lblQntCli.Text = "0 Erros";
			// 
			// lblProdutos
			// 
			this.lblProdutos.AutoSize = true;
			this.lblProdutos.Location = new System.Drawing.Point(7, 66);
			this.lblProdutos.Name = "lblProdutos";
			this.lblProdutos.Size = new System.Drawing.Size(52, 13);
			this.lblProdutos.TabIndex = 2;
			this.lblProdutos.Text = "Produtos:";
			// 
			// lblFornecedor
			// 
			this.lblFornecedor.AutoSize = true;
			this.lblFornecedor.Location = new System.Drawing.Point(7, 43);
			this.lblFornecedor.Name = "lblFornecedor";
			this.lblFornecedor.Size = new System.Drawing.Size(75, 13);
			this.lblFornecedor.TabIndex = 1;
			this.lblFornecedor.Text = "Fornecedores:";
			// 
			// lblCliente
			// 
			this.lblCliente.AutoSize = true;
			this.lblCliente.Location = new System.Drawing.Point(7, 20);
			this.lblCliente.Name = "lblCliente";
			this.lblCliente.Size = new System.Drawing.Size(47, 13);
			this.lblCliente.TabIndex = 0;
			this.lblCliente.Text = "Clientes:";
			// 
			// lblItem
			// 
			this.lblItem.Location = new System.Drawing.Point(8, 130);
			this.lblItem.Name = "lblItem";
			this.lblItem.Size = new System.Drawing.Size(302, 18);
			this.lblItem.TabIndex = 11;
			this.lblItem.Text = "label1";
			this.lblItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// prgItem
			// 
			this.prgItem.Location = new System.Drawing.Point(4, 104);
			this.prgItem.Name = "prgItem";
			this.prgItem.Size = new System.Drawing.Size(402, 23);
			this.prgItem.TabIndex = 12;
			// 
			// lblQntItem
			// 
			this.lblQntItem.Location = new System.Drawing.Point(316, 133);
			this.lblQntItem.Name = "lblQntItem";
			this.lblQntItem.Size = new System.Drawing.Size(90, 15);
			this.lblQntItem.TabIndex = 13;
			this.lblQntItem.Text = "0 / 0";
			this.lblQntItem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnSair
			// 
			this.btnSair.Location = new System.Drawing.Point(11, 158);
			this.btnSair.Name = "btnSair";
			this.btnSair.Size = new System.Drawing.Size(75, 23);
			this.btnSair.TabIndex = 14;
			this.btnSair.Text = "Sair";
			this.btnSair.UseVisualStyleBackColor = true;
			this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
			// 
			// chkInativo
			// 
			this.chkInativo.AutoSize = true;
			this.chkInativo.Location = new System.Drawing.Point(217, 162);
			this.chkInativo.Name = "chkInativo";
			this.chkInativo.Size = new System.Drawing.Size(93, 17);
			this.chkInativo.TabIndex = 4;
			this.chkInativo.Text = "Validar Inativo";
			this.chkInativo.UseVisualStyleBackColor = true;
			// 
			// ucValidaCadBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkInativo);
			this.Controls.Add(this.btnSair);
			this.Controls.Add(this.lblQntItem);
			this.Controls.Add(this.prgItem);
			this.Controls.Add(this.lblItem);
			this.Controls.Add(this.grpResultado);
			this.Controls.Add(this.grpCadastros);
			this.Controls.Add(this.btnRelatorio);
			this.Controls.Add(this.btnIniciar);
			this.Controls.Add(this.lblValidando);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.prgValidacao);
			this.Name = "ucValidaCadBase";
			this.Size = new System.Drawing.Size(417, 346);
			this.Load += new System.EventHandler(this.ucValidaCadBase_Load);
			this.grpCadastros.ResumeLayout(false);
			this.grpCadastros.PerformLayout();
			this.grpResultado.ResumeLayout(false);
			this.grpResultado.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ProgressBar prgValidacao;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblValidando;
		private System.Windows.Forms.Button btnIniciar;
		private System.Windows.Forms.Button btnRelatorio;
		private System.Windows.Forms.GroupBox grpCadastros;
		private System.Windows.Forms.CheckBox chkProduto;
		private System.Windows.Forms.CheckBox chkFornecedor;
		private System.Windows.Forms.CheckBox chkCliente;
		private System.Windows.Forms.GroupBox grpResultado;
		private System.Windows.Forms.Label lblQntProd;
		private System.Windows.Forms.Label lblQntForn;
		private System.Windows.Forms.Label lblQntCli;
		private System.Windows.Forms.Label lblProdutos;
		private System.Windows.Forms.Label lblFornecedor;
		private System.Windows.Forms.Label lblCliente;
		private System.Windows.Forms.Label lblItem;
		private System.Windows.Forms.ProgressBar prgItem;
		private System.Windows.Forms.Label lblQntItem;
		private System.Windows.Forms.Button btnSair;
		private System.Windows.Forms.Label lblQntCfop;
		private System.Windows.Forms.Label lblCFOP;
		private System.Windows.Forms.CheckBox chkCfop;
		private System.Windows.Forms.Label lblQntEmpresa;
		private System.Windows.Forms.Label lblEmp;
		private System.Windows.Forms.CheckBox chkInativo;
	}
}
