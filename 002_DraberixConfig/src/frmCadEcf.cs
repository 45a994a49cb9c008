/*
 * Builds a browse grid over the CDECFS table and opens a new frmCadEcf form when the grid raises
 * insert or update. Each handler stores its form in the shared static S, hands it to a Global
 * helper, and disposes it, so S holds a disposed form after any handler returns.
 */
using Draberix.Class;
using Draberix.Controls;
using Draberix.Models;
using Draberix.Params;
using Draberix.Sql_Assistant;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Draberix.Config
{
    public class FrmCadEcf
    {
        public static frmCadEcf S;

        private static void Rg_OnUpdate(ref int Code)
        {
            S = new frmCadEcf();
            // Code is passed by reference, so TelaDados can change the value the grid receives
            // back.
            Global.TelaDados(ref Code, "Primeiro selecione um ECF para alterar", S);
            S.Dispose();
        }

        private static void Rg_OnConsult(ref int Code)
        {
            S = new frmCadEcf();
            Global.TelaDados(ref Code, "Primeiro selecione uma registro para consultar", S);
            S.Dispose();
        }

        public static void Rg_OnInsert(out int Code)
        {
            S = new frmCadEcf();
            // The value returned by Global.Run becomes the out Code handed back to the grid.
            Code = Global.Run(S);
            S.Dispose();
        }

        public static void Cadastrar()
        {
            Draberix.Forms.Register R = new Draberix.Forms.Register(Global.Db.Dados);
            R.AddColumn("Id ECF", "IDECF", 90, HorizontalAlignment.Right);
            R.AddColumn("Marca", "MARCA", 120);
            R.AddColumn("Modelo", "MODELO", 240);
            R.AddColumn("Núm. ECF", "NUMECF", 240);
            R.AddColumn("Núm. Série", "NUMSERIE", 120);
            R.AddColumn("Inativo", "INATIVO", 120);
            R.SQL = "SELECT IDECF, MARCA, MODELO, NUMECF, NUMSERIE, INATIVO FROM CDECFS";
            R.PrimaryKey = "IDECF";
            R.Text = "Consulta Avançada - ECF";
            R.OnInsert += new Draberix.Forms.InsertEventHandler(Rg_OnInsert);
            R.OnUpdate += new Draberix.Forms.UpdateConsultEventHandler(Rg_OnUpdate);
            R.Show();
        }
    }
}
