/*
 * Shows a query grid of the CMTCOMUTADORAS table and sends its insert and update actions to a
 * frmCmtComutadoras form. Cadastrar sets up and shows the grid, and each handler builds a fresh
 * form in S, passes it to Global and disposes it afterwards.
 */
using Draberix.Forms;
using Draberix.Models;

namespace Draberix.Config
{
    public static class CadComutadoras
    {

        static frmCmtComutadoras S;

        public static void Cadastrar()
        {
            Register Rg = new Register(Global.Db.Dados);

            Rg.Text = "Consulta Avançada - Comutadoras";
			Rg.AddColumn("Cód da Comutadora", "CODCOMUTADORA", 90);
			Rg.AddColumn("Schedule", "SCHEDULE", 90);
			Rg.AddColumn("Delay de retorno", "DELAYRETORNO", 90);


			Rg.SQL = "SELECT CODCOMUTADORA, SCHEDULE, DELAYRETORNO FROM CMTCOMUTADORAS ";
			// The field names in SQL match those given to AddColumn, and CODCOMUTADORA is the key.
			Rg.PrimaryKey = "CODCOMUTADORA";
			Rg.OnInsert += new InsertEventHandler(Rg_OnInsert);
			Rg.OnUpdate += new UpdateConsultEventHandler(Rg_OnUpdate);

            Rg.Show();
        }


        static void Rg_OnUpdate(ref int Code)
        {
            S = new frmCmtComutadoras();
            Global.TelaDados(ref Code, "Primeiro selecione uma comutadora para alterar", S);
            S.Dispose();
        }
        static void Rg_OnInsert(out int Code)
        {
            S = new frmCmtComutadoras();
            Code = Global.Run(S);
            S.Dispose();
        }
    }
}
