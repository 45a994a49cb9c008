/*
 * Shows a grid of EMPRESA rows keyed by CODLOJA and opens a company form to insert or change a
 * row. Each handler puts a new frmCadEmpresa in the shared static S, hands it to a Global helper,
 * then disposes it, so S refers to a disposed form once a handler returns.
 */
#region Imports

using System.Windows.Forms;
using Draberix.Functions;
using Draberix.Forms;

#endregion

namespace Draberix.Config
{
	public class CadEmpr
	{
		
		public static frmCadEmpresa S;
		
		private static void Rg_OnUpdate(ref int Code)
		{
			S = new frmCadEmpresa();
			
			Global.TelaDados(ref Code, "Primeiro selecione um teclado para alterar", S);
			
			S.Dispose();
		}
		
		private static void Rg_OnConsult(ref int Code)
		{
			S = new frmCadEmpresa();
			
			Global.TelaDados(ref Code, "Primeiro selecione uma registro para consultar", S);
			
			S.Dispose();
		}
		
		public static void Rg_OnInsert(out int Code)
		{
			S = new frmCadEmpresa();
			
			// Code takes the value that Global.Run returns for the form, and the caller of this
			// handler receives it through the out parameter.
			Code = Global.Run(S);
			
			S.Dispose();
		}
		
		public static void Cadastrar()
		{
			Register Rg = new Register(Global.Db.Dados);
			Rg.AddColumn("Código da Loja", "CODLOJA", 90, HorizontalAlignment.Right);
			Rg.AddColumn("Nr de registro", "NRREGISTRO", 120);
			Rg.AddColumn("Razão Social", "RAZAOSOCIAL", 240);
			Rg.AddColumn("Fantasia", "FANTASIA", 240);
			Rg.AddColumn("UF", "ESTADO", 120);
			Rg.AddColumn("CNPJ", "CNPJ", 120);
			Rg.SQL = "SELECT CODLOJA, NRREGISTRO, RAZAOSOCIAL, FANTASIA, ESTADO, CNPJ FROM EMPRESA";
			Rg.PrimaryKey = "CODLOJA";
			Rg.Text = "Consulta Avançada - Empresas";
			
			Rg.OnInsert += new InsertEventHandler(Rg_OnInsert);
			Rg.OnUpdate += new UpdateConsultEventHandler(Rg_OnUpdate);
			
			Rg.Show();
		}
	}
}
