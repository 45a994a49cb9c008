/*
 * Opens a lookup grid over CDTECLADO, keyed by CODTECLADO, whose insert and update events each
 * create a fresh frmCadTeclado, pass it to Global and then dispose it.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using Draberix.Models;
using Draberix.Forms;
using Draberix.Dialog;

namespace Draberix.Config
{
	public class CadTeclado
	{
		/// <summary>
		/// Each handler replaces this field with a new form and disposes it before returning, so
		/// afterwards it refers to a disposed form.
		/// </summary>
		public static frmCadTeclado S;

		private static void Rg_OnUpdate(ref int Code)
		{
            S = new frmCadTeclado();
			// Code arrives by reference, so Global.TelaDados can read it and also change it.
			Global.TelaDados(ref Code, "Primeiro selecione um teclado para alterar", S);
            S.Dispose();
		}

		private static void Rg_OnConsult(ref int Code)
		{
            S = new frmCadTeclado();
			Global.TelaDados(ref Code, "Primeiro selecione uma registro para consultar", S);
            S.Dispose();
		}

		private static void Rg_OnInsert(out int Code)
		{
            S = new frmCadTeclado();
			Code = Global.Run(S);
            S.Dispose();
		}

		public static void Cadastrar()
		{
			Register Rg = new Register(Global.Db.Dados);
			Rg.AddColumn("ID", "CODTECLADO", 90, HorizontalAlignment.Right);
			Rg.AddColumn("Descrição", "NOMETECLADO", 120);
			Rg.SQL = "SELECT CODTECLADO, NOMETECLADO FROM CDTECLADO";
			Rg.PrimaryKey = "CODTECLADO";
			Rg.Text = "Consulta Avançada - Teclados";
			Rg.OnInsert += new InsertEventHandler(Rg_OnInsert);
			Rg.OnUpdate += new UpdateConsultEventHandler(Rg_OnUpdate);
			Rg.Show();
		}
	}
}
