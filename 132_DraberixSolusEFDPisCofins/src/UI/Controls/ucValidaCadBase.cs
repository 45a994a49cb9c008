/*
 * Validates the selected registration groups from a WinForms control, working on the UI thread.
 * The constructor stores the connection and store code in Globals. Iniciar first counts the
 * selected steps into valMin/valMax and then runs each group through one Services.Validacao
 * instance. Each group's error rows are copied into dsErrados, which feeds the report.
 * prgValidacao advances 100 per step, while prgItem and the item labels are handed to the
 * validator for per-record progress. All dataset fields and counters are reset at the start of
 * each run.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Draberix.Solus.EFD.PisCofins.Services;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
	public partial class ucValidaCadBase : UserControl
	{
		/// <summary>
		/// Each per-group DataSet is replaced by whatever ValidaCadastro returns, and only its
		/// Tables[0] is read.
		/// </summary>
		private DataSet dsClientes = new DataSet("Clientes");
		private DataSet dsFornecedores = new DataSet("Fornecedores");
		private DataSet dsProdutos = new DataSet("Produtos");
		private DataSet dsCfops = new DataSet("CFOPs");
		private DataSet dsEmpresa = new DataSet("Empresa");
		/// <summary>
		/// Combined error rows from every step; it is rebuilt by CriaTabela and passed to the
		/// report.
		/// </summary>
		private DataSet dsErrados = new DataSet("DBSolus");
		/// <summary>
		/// Field initializers run before the constructor body, so this instance is created before
		/// Globals is assigned below.
		/// </summary>
		private Services.Validacao Valida = new Validacao(null);

		/// <summary>
		/// Step counter; validacaoSelecionada sets it to 1 when anything is selected, and each step
		/// increments it before displaying valMin - 1.
		/// </summary>
		private int valMin = 0;
		/// <summary>
		/// Total step count; Produto counts as 2 because the Empresa check runs first.
		/// </summary>
		private int valMax = 0;
		/// <summary>
		/// Construtor da interface de validação do cadastro 
		/// </summary>
		public ucValidaCadBase(Draberix.Database.DatabaseConnection dbConnection, int CodLoja)
		{
			InitializeComponent();
			Globals.CodLoJa = CodLoja;
			Globals.db = dbConnection;
			Globals.dbu = new Draberix.Database.dbUtils(dbConnection);
			// The context reuses the connection's base type, server and database, plus
			// ConnectionParams entries 3 and 4, so those indexes must exist in the connection.
			Globals.DBSOLUS = new DBSOLUSContext(Globals.db.BaseType, Globals.db.ServerName, Globals.db.Database, dbConnection.ConnectionParams[3], dbConnection.ConnectionParams[4]);
		}
		#region "Methods"
		/// <summary>
		/// Inicia validação
		/// </summary>
		private void IniciaValidacao()
		{
			LimpaDatasets();
			LimpaQntErros();
			// Locks every checkbox and button while the run blocks the UI thread.
			EnabledControls(false, false, false, false, false, false, false);
			VisibleControls(false, false);
			// The bar maximum is valMax * 100 with step 100, so each PerformStep fills one step;
			// for example, 3 steps give a 0–300 range.
			setBarraProgress(0, valMax * 100, 100);
			infoProgresso((valMin).ToString() + " / " + valMax.ToString(), string.Empty, false);
			prgValidacao.Value = 0;
			limpaInfItems();

			// Validar returns false when any step throws (the step logs the exception), and steps
			// after that one do not run.
			bool valido = Validar();
			if (valido)
			{
				infoProgresso(string.Empty, "Validação concluída!", false);
				prgValidacao.Value = 0;
				// Re-enables the inputs but keeps the report button disabled until errors are
				// found.
				EnabledControls(true, true, true, true, true, false, true);
				string strErros = "";
				// The summary lists only groups whose first table has rows, so an empty string
				// means no errors anywhere.
				if (dsClientes.Tables.Count > 0 && dsClientes.Tables[0].Rows.Count > 0)
				{
					strErros += " - Cadastro de clientes errado(s): " + dsClientes.Tables[0].Rows.Count.ToString() + "; \n";
				}
				if (dsFornecedores.Tables.Count > 0 && dsFornecedores.Tables[0].Rows.Count > 0)
				{
					strErros += " - Cadastro de fornecedores errado(s): " + dsFornecedores.Tables[0].Rows.Count.ToString() + "; \n";
				}
				if (dsProdutos.Tables.Count > 0 && dsProdutos.Tables[0].Rows.Count > 0)
				{
					strErros += " - Cadastro de produtos errado(s): " + dsProdutos.Tables[0].Rows.Count.ToString() + ";\n";
				}

				if (dsCfops.Tables.Count > 0 && dsCfops.Tables[0].Rows.Count > 0)
				{
					strErros += " - Cadastro de CFOP errado(s): " + dsCfops.Tables[0].Rows.Count.ToString() + ";\n";
				}

				if (dsEmpresa.Tables.Count > 0 && dsEmpresa.Tables[0].Rows.Count > 0)
				{
					strErros += " - Cadastro de Empresa errado(s): " + dsEmpresa.Tables[0].Rows.Count.ToString() + ";\n";
				}

				if (!string.IsNullOrEmpty(strErros))
				{
					Draberix.Dialog.Msg.Information("Validação Concluída: \n" + strErros);
					// Passes the current enabled states back unchanged (all true from the call
					// above) and enables the report button.
					EnabledControls(chkCliente.Enabled, chkFornecedor.Enabled, chkProduto.Enabled, chkCfop.Enabled, btnIniciar.Enabled, true, true);
					VisibleControls(true, true);
					// Opens the report immediately; btnRelatorio can reopen it later from the same
					// dsErrados.
					ExibeRelatorio();
				}
				else
					Draberix.Dialog.Msg.Information("Todos os registro validados \n com sucesso!");
				
			}
			else
			{
				// Only the exception-driven path reaches here; validation errors found in records
				// still count as valid.
				Draberix.Dialog.Msg.Error("Erro ao validar registros! \n Log de erro foi gerado.");
				EnabledControls(true, true, true, true, true, false, true);
				VisibleControls(false, false);
			}
		}
		/// <summary>
		/// Valida os cadastros de cada item.
		/// </summary>
		private bool Validar()
		{
			#region "Validar Cadastro"
			try
			{
				bool ValidacaoConcluida = true;

				// Must run before any step, because each step appends to dsErrados.Tables[0].
				CriaTabela();
				// Each check is guarded by ValidacaoConcluida, so a failed step skips all later
				// groups.
				if (chkCliente.Checked && ValidacaoConcluida)
					ValidacaoConcluida = ValidaCliente();

				// Resets the item bar and labels between groups, whether or not the previous group
				// ran.
				limpaInfItems();

				if (chkFornecedor.Checked && ValidacaoConcluida)
					ValidacaoConcluida = ValidaFornecedor();

				limpaInfItems();

				if (chkProduto.Checked && ValidacaoConcluida)
					ValidacaoConcluida = ValidaProdutos();

				limpaInfItems();
				
				if (chkCfop.Checked && ValidacaoConcluida)
					ValidacaoConcluida = ValidaCfop();

				limpaInfItems();

				return ValidacaoConcluida;
			}
			catch
			{
				return false;
			}			
			#endregion
			
		}
		/// <summary>
		/// Validar Todos os clientes
		/// </summary>
		/// <returns>Retorna True para todos os clientes válidos e false para algum que esteja errado</returns>
		private bool ValidaCliente()
		{
			try
			{
				// Incrementing first and showing valMin - 1 makes the first step show "1 / N",
				// because valMin starts at 1.
				valMin++;
				string valor = ((valMin - 1)).ToString() + " / " + valMax.ToString();
				infoProgresso(valor, "Validando: Cadastro de Clientes...Aguarde", true);
				// chkInativo is passed through for Cliente, Fornecedor and Produto; CFOP and
				// Empresa use fixed true, true.
				dsClientes = Valida.ValidaCadastro(Services.Validacao.enmCadastro.Cliente, prgItem, lblItem, lblQntItem, chkInativo.Checked, false);
				if (dsClientes.Tables.Count > 0 && dsClientes.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow linha in dsClientes.Tables[0].Rows)
					{
						// Adding by ItemArray creates a new row in dsErrados with the same values,
						// so the returned table's columns must line up with the table CriaDataSet
						// builds.
						dsErrados.Tables[0].Rows.Add(linha.ItemArray);
					}
					lblQntCli.Text = dsClientes.Tables[0].Rows.Count.ToString() + " Erro(s)";
				}
				// Lets pending window messages run, since the whole validation runs on the UI
				// thread.
				Application.DoEvents();
				return true;
			}
			catch (Exception e)
			{
				Globals.gravaLog(e);
				return false;
			}
		}
		/// <summary>
		/// Validar Todos os fornecedores
		/// </summary>
		/// <returns>Retorna True para todos os fornecedores válidos e false para algum que esteja errado</returns>
		private bool ValidaFornecedor()
		{
			try
			{
				valMin++;
				string valor = ((valMin - 1)).ToString() + " / " + valMax.ToString();
				infoProgresso(valor, "Validando: Cadastro de Fornecedores...Aguarde", true);
				dsFornecedores = Valida.ValidaCadastro(Services.Validacao.enmCadastro.Fornecedor, prgItem, lblItem, lblQntItem, chkInativo.Checked, false);
				if (dsFornecedores.Tables.Count > 0 && dsFornecedores.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow linha in dsFornecedores.Tables[0].Rows)
					{
						dsErrados.Tables[0].Rows.Add(linha.ItemArray);
					}
					lblQntForn.Text = dsFornecedores.Tables[0].Rows.Count.ToString() + " Erro(s)";
				}
				Application.DoEvents();
				return true;
			}
			catch (Exception e)
			{
				Globals.gravaLog(e);
				return false;
			}
		}
		/// <summary>
		/// Validar Todos os Produtos
		/// </summary>
		/// <returns>Retorna True para todos os Produtos válidos e false para algum que esteja errado</returns>
		private bool ValidaProdutos()
		{
			try
			{
				// When the company has errors, products are skipped, valMin and the bar are not
				// advanced for them, and the method still returns true.
				if (EmpresaValida())
				{
					valMin++;
					string valor = ((valMin - 1)).ToString() + " / " + valMax.ToString();
					infoProgresso(valor, "Validando: Cadastro de Produtos...Aguarde", true);
					dsProdutos = Valida.ValidaCadastro(Services.Validacao.enmCadastro.Produto, prgItem, lblItem, lblQntItem, chkInativo.Checked, false);
					if (dsProdutos.Tables.Count > 0 && dsProdutos.Tables[0].Rows.Count > 0)
					{
						foreach (DataRow linha in dsProdutos.Tables[0].Rows)
						{
							dsErrados.Tables[0].Rows.Add(linha.ItemArray);
						}
						lblQntProd.Text = dsProdutos.Tables[0].Rows.Count.ToString() + " Erro(s)";
					}
				}
				Application.DoEvents();
				return true;
			}
			catch (Exception e)
			{
				Globals.gravaLog(e);
				return false;
			}
		}
		/// <summary>
		/// Validar Todos os CFOP
		/// </summary>
		private bool ValidaCfop()
		{
			try
			{
				valMin++;
				string valor = ((valMin - 1)).ToString() + " / " + valMax.ToString();
				infoProgresso(valor, "Validando: Cadastro de CFOP...Aguarde", true);
				// CFOP ignores chkInativo and always passes true, true.
				dsCfops = Valida.ValidaCadastro(Services.Validacao.enmCadastro.CFOP, prgItem, lblItem, lblQntItem, true, true);
				if (dsCfops.Tables.Count > 0 && dsCfops.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow linha in dsCfops.Tables[0].Rows)
					{
						dsErrados.Tables[0].Rows.Add(linha.ItemArray);
					}
					lblQntCfop.Text = dsCfops.Tables[0].Rows.Count.ToString() + " Erro(s)";
				}
				Application.DoEvents();
				return true;
			}
			catch (Exception e)
			{
				Globals.gravaLog(e);
				return false;
			}
		}
		/// <summary>
		/// Validar a empresa
		/// </summary>
		private bool EmpresaValida()
		{
			// This is the first of the two steps counted for Produto; for Cliente + Produto
			// (valMax 3), it shows "2 / 3".
			valMin++;
			string valor = ((valMin - 1)).ToString() + " / " + valMax.ToString();
			infoProgresso(valor, "Validando: Cadastro da Empresa...Aguarde", true);
			dsEmpresa = Valida.ValidaCadastro(Services.Validacao.enmCadastro.Empresa, prgItem, lblItem, lblQntItem, true, true);
			if (dsEmpresa.Tables.Count > 0 && dsEmpresa.Tables[0].Rows.Count > 0)
			{
				foreach (DataRow linha in dsEmpresa.Tables[0].Rows)
				{
					dsErrados.Tables[0].Rows.Add(linha.ItemArray);
				}
				lblQntEmpresa.Text = dsEmpresa.Tables[0].Rows.Count.ToString() + " Erro(s)";
				Application.DoEvents();
				// Returning false here only blocks product validation; the company errors are
				// already in dsErrados.
				return false;
			}
			else
			{
				Application.DoEvents();
				return true;
			}
		}
		/// <summary>
		///Criar Tabela 
		/// </summary>
		private void CriaTabela()
		{
			// Clears only dsErrados and dsCfops. Client, supplier and product sets were already
			// cleared by IniciaValidacao.
			LimpaDatasets(false,false,false,true,true);
			// Replaces dsErrados with the validator's empty layout, so Tables[0] exists before
			// rows are appended.
			dsErrados = Valida.CriaDataSet();
		}
		/// <summary>
		/// Exibir relatório da validação
		/// </summary>
		private void ExibeRelatorio()
		{
			// Connects the report engine to the same Globals.db before showing dsErrados.
			Draberix.Report.Reports.Conectar(Globals.db);
			Draberix.Report.Reports.Exibir("Erros_Preenchimento_PIS_COFINS.dll", dsErrados);
		}
		/// <summary>
		/// Limpa Datasets de validação de cadastros
		/// </summary>
		private void LimpaDatasets(bool dstCli = true, bool dtsForn = true, bool dstProd = true, bool dstErros = true, bool dstCfop = true)
		{
			if (dstCli && dsClientes.Tables.Count > 0)
				dsClientes.Tables.Clear();

			if (dtsForn && dsFornecedores.Tables.Count > 0)
				dsFornecedores.Tables.Clear();

			if (dstProd && dsProdutos.Tables.Count > 0)
				dsProdutos.Tables.Clear();

			if (dstCfop && dsCfops.Tables.Count > 0)
				dsCfops.Tables.Clear();
			//dsEmpresa é limpo junto com produtos
			if (dstProd && dsEmpresa.Tables.Count > 0)
				dsEmpresa.Tables.Clear();

			if (dstErros && dsErrados.Tables.Count > 0)
				dsErrados.Tables.Clear();
		}
		/// <summary>
		/// Limpa label de informação Item
		/// </summary>
		private void limpaInfItems()
		{
			lblItem.Text = "";
			// Refresh forces an immediate repaint, because the UI thread stays busy until the run
			// ends.
			lblItem.Refresh();
			lblQntItem.Text = "";
			lblQntItem.Refresh();
			prgItem.Value = 0;
			prgItem.Refresh();
			Application.DoEvents();
		}
		/// <summary>
		/// Limpar quantidade de Erros
		/// </summary>
		private void LimpaQntErros()
		{
			lblQntCli.Text = "0 Erro(s)";
			lblQntForn.Text = "0 Erro(s)";
			lblQntProd.Text = "0 Erro(s)";
			lblQntCfop.Text = "0 Erro(s)";
			lblQntEmpresa.Text = "0 Erro(s)";
		}
		/// <summary>
		/// Atualiza informação da validação
		/// </summary>
		private void infoProgresso(string Status, string Validando, bool PerformStep)
		{
			// Called with PerformStep true once per step and false for the reset and the final
			// message.
			lblStatus.Text = Status;
			lblStatus.Refresh();
			lblValidando.Text = Validando;
			lblValidando.Refresh();
			if (PerformStep)
				prgValidacao.PerformStep();
		}
		/// <summary>
		/// Definir parametros da barra de progresso
		/// </summary>
		private void setBarraProgress(int minimo, int maximo, int step)
		{
			prgValidacao.Minimum = minimo;
			prgValidacao.Maximum = maximo;
			prgValidacao.Step = step;
		}
		/// <summary>
		/// Visibilidade dos controles
		/// </summary>
		/// <param name="grpResult">GroupBox Resultado</param>
		/// <param name="btnRelat">Button Exibir Relatório</param>
		private void VisibleControls(bool grpResult = false, bool btnRelat = false)
		{
			grpResultado.Visible = grpResult;
			btnRelatorio.Visible = btnRelat;
		}
		/// <summary>
		/// Acesso dos controles
		/// </summary>
		/// <param name="chkCli">Checkbox Cliente</param>
		/// <param name="chkForn">Checkbox Fornecedor</param>
		/// <param name="chkProd">Checkbox Produto</param>
		/// <param name="btnIni">Button Iniciar</param>
		/// <param name="btRelat">Button Exibir Relatório</param>
		/// <param name="btnSa">Button Sair</param>
		private void EnabledControls(bool chkCli, bool chkForn, bool chkProd, bool chkCfp, bool btnIni, bool btRelat, bool btnSa)
		{
			chkCliente.Enabled = chkCli;
			chkFornecedor.Enabled = chkForn;
			chkProduto.Enabled = chkProd;
			chkCfop.Enabled = chkCfp;

			// The "Validar Inativo" checkbox is enabled or disabled together with Iniciar.
			chkInativo.Enabled = btnIni;

			btnIniciar.Enabled = btnIni;
			btnRelatorio.Enabled = btRelat;
			btnSair.Enabled = btnSa;
		}
		/// <summary>
		/// Verificar cadastro que será validado
		/// </summary>
		/// <returns>True/False</returns>
		private bool validacaoSelecionada()
		{
			// Recomputes the step count from the checkboxes on every click. For example, Cliente +
			// Produto gives valMax 3 (1 + 2).
			valMin = 0;
			valMax = 0;
			if (chkCliente.Checked)
				valMax++;
			if (chkFornecedor.Checked)
				valMax++;
			if (chkProduto.Checked)
				valMax += 2;
			if (chkCfop.Checked)
				valMax += 1;

			if (valMax > 0)
				valMin = 1;
			

			// Returns false when nothing is ticked, so btnIniciar_Click shows a prompt instead of
			// running.
			return (valMin > 0);
		}
		#endregion

		#region "Eventos"
		private void ucValidaCadBase_Load(object sender, EventArgs e)
		{
			// Clears the designer placeholder texts such as "label1" before the first run.
			limpaInfItems();
			lblStatus.Text = "";
			lblValidando.Text = "";
		}

		private void btnIniciar_Click(object sender, EventArgs e)
		{
			if (validacaoSelecionada())
				IniciaValidacao();
			else
				Draberix.Dialog.Msg.Information("Selecione o cadastro que deseja validar!");
		}

		private void btnRelatorio_Click(object sender, EventArgs e)
		{
			ExibeRelatorio();
		}

		private void btnSair_Click(object sender, EventArgs e)
		{
			// Disposes the control itself, along with the components container released in the
			// designer's Dispose.
			this.Dispose();
		}


		#endregion
	}
}
