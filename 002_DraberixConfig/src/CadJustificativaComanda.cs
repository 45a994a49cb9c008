/*
 * Shows a grid of comanda justifications and opens a new edit form for each insert or update.
 */
using Draberix.Forms;

using System.Windows.Forms;

namespace Draberix.Config
{
	public class CadJustificativaComanda
	{
		/// <summary>
		/// Shared by both handlers; each call replaces it with a new form and disposes it
		/// afterward.
		/// </summary>
		private static frmCadJustificativaComanda frmCadJustificativa;

		public static void OnInsert(out int Code)
		{
			frmCadJustificativa = new frmCadJustificativaComanda();
			// Code receives Global.Run's return value through the out parameter.
			Code = Global.Run(frmCadJustificativa);
			frmCadJustificativa.Dispose();
		}

		public static void OnUpdate(ref int Cod)
		{
			frmCadJustificativa = new frmCadJustificativaComanda();
			// Cod is passed by ref, so any value TelaDados writes reaches the caller.
			Global.TelaDados(ref Cod, "Selecione um registro para alterar!", frmCadJustificativa);
			frmCadJustificativa.Dispose();
		}

		public static void Consultar()
		{
			Register Canc = new Register(Global.Db.Dados);
			Canc.AddColumn("Código", "IDCMTCOMANDAJUSTIFICATIVAS", 50);
			Canc.AddColumn("Justificativa", "DESCRICAO", 585);
			Canc.SQL = "SELECT * FROM CMTCOMANDAJUSTIFICATIVAS";
			Canc.PrimaryKey = "IDCMTCOMANDAJUSTIFICATIVAS";
			Canc.Text = "Cadastro de Justificativa da Comanda";
			// Handlers are attached before Show so the grid's actions reach this class.
			Canc.OnInsert += new InsertEventHandler(OnInsert);
			Canc.OnUpdate += new UpdateConsultEventHandler(OnUpdate);
			Canc.Show();
		}
	}
}
