/*
 * Shows a browse grid over the CDORIGEM table. Cadastrar sets up a Register with its columns,
 * query and key, hooks the insert and update handlers, and shows it. Each handler puts a new
 * frmCadOrigem in the shared static S, runs it through Global and disposes it.
 */
using System.Windows.Forms;
using Draberix;
using Draberix.Forms;

namespace Draberix.Config
{
	public class Origem
	{

		public string idOrigem { get; set; }
		public string descricao { get; set; }

		public Origem(string Id, string Descr)
		{
			idOrigem = Id;
			descricao = Descr;
		}
	}

	public class CadOrigem
	{
		public static frmCadOrigem S;

		private static void Rg_OnUpdate(ref int Code)
		{
			S = new frmCadOrigem();
			Global.TelaDados(ref Code, "Primeiro selecione uma origem para alterar", S);
			// S keeps pointing at the disposed form until the next handler replaces it.
			S.Dispose();
		}

		private static void Rg_OnConsult(ref int Code)
		{
			S = new frmCadOrigem();
			Global.TelaDados(ref Code, "Primeiro selecione uma origem para consultar", S);
			S.Dispose();
		}

		private static void Rg_OnInsert(out int Code)
		{
			S = new frmCadOrigem();
			// Code is set to whatever Global.Run returns for the form.
			Code = Global.Run(S);
			S.Dispose();
		}

		public static void Cadastrar()
		{

			Register Rg = new Register(Global.Db.Dados);
			Rg.AddColumn("ID", "IDCDORIGEM", 90, HorizontalAlignment.Right);
			Rg.AddColumn("Descrição", "DESCRICAO", 200);
			Rg.AddColumn("Inativo", "INATIVO", 90);
			Rg.SQL = "SELECT IDCDORIGEM, DESCRICAO, INATIVO FROM CDORIGEM";
			// PrimaryKey names a column that the SELECT above returns.
			Rg.PrimaryKey = "IDCDORIGEM";
			Rg.Text = "Consulta Avançada - Origem";
			Rg.OnInsert += new InsertEventHandler(CadOrigem.Rg_OnInsert);
			Rg.OnUpdate += new UpdateConsultEventHandler(CadOrigem.Rg_OnUpdate);
			Rg.Show();
		}
	}
}
