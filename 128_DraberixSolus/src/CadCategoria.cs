/*
 * Opens a category register over the CDCATEGORIA table and answers its insert, update and consult
 * events by opening a new frmCadCategoria. Each handler stores its form in the shared field S,
 * passes it to a Global helper, then disposes it, so S refers to a disposed form between events.
 */
using Draberix.Forms;
using System.Windows.Forms;

namespace Draberix.Solus
{
    public static class CadCategoria
    {
        public static frmCadCategoria S;

        public static void Cadastrar()
        {
            Register rg = new Register(Global.Dados.db);
            rg.AddColumn("Código", "IDCATEGORIA", 60, HorizontalAlignment.Right);
            rg.AddColumn("Descrição", "DESCRICAO", 500, HorizontalAlignment.Left);
            rg.AddColumn("Inativo", "INATIVO", 60, HorizontalAlignment.Center);
            // INATIVO shows as 'S' when stored as 1 and as 'N' for any other value, NULL included.
            rg.SQL = "SELECT IDCATEGORIA, DESCRICAO, CASE INATIVO WHEN 1 THEN 'S' ELSE 'N' END AS INATIVO FROM CDCATEGORIA";
            rg.PrimaryKey = "IDCATEGORIA";
            rg.Text = "Cadastro de categoria";
            rg.OnInsert += Rg_OnInsert;
            rg.OnUpdate += Rg_OnUpdate;
            rg.OnToConsult += Rg_OnConsult;
            rg.Show();
        }

        private static void Rg_OnUpdate(ref int Code)
        {
            S = new frmCadCategoria();
            Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", S);
            S.Dispose();
        }

        public static void Rg_OnInsert(out int Code)
        {
            S = new frmCadCategoria();
            // The out parameter Code is always assigned here, from Global.Run's result.
            Code = Global.Run(S);
            S.Dispose();
        }

        public static void Rg_OnConsult(ref int Code)
        {
            S = new frmCadCategoria();
            Global.TelaDados(ref Code, Draberix.Models.enmStatusForm.CONSULT, "Primeiro selecione uma registro para consultar!", S);
            S.Dispose();
        }
    }
}
