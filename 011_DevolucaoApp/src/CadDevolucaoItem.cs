/*
 * Opens the browse-and-edit screen for CDDEVOLUCAO records and supplies its insert and update
 * callbacks. Each callback creates a new Form1, runs it through Global's edit helpers, disposes
 * it, and passes the resulting code back through its ref or out parameter.
 */
using Draberix.Dialog;
using Draberix.Forms;
using Draberix.Models;

namespace DevolucaoApp
{
    public class CadDevolucaoItem
    {
        /// <summary>
        /// Holds the form of the callback that is currently running; each callback replaces it and
        /// disposes it before returning.
        /// </summary>
        public static Form1 S;

        /// <summary>
        /// Global.Db must already be connected, because Program calls this only after
        /// Global.Conecta succeeds; the columns, SQL and PrimaryKey all name fields of CDDEVOLUCAO.
        /// </summary>
        public static void Cadastrar()
        {
            Draberix.Forms.Register Cad = new Draberix.Forms.Register(Global.Db);
            Cad.AddColumn("Codigo", "CODDEVOLUCAO", 90);
            Cad.AddColumn("Status", "STATUS", 50);
            Cad.AddColumn("Observação", "OBS", 290);
            Cad.AddColumn("Cadastro", "DHCADASTRO", 100);
            Cad.AddColumn("Alteração", "DHALTER", 100);
            Cad.SQL = "SELECT CODDEVOLUCAO, STATUS, OBS, DHCADASTRO, DHALTER FROM CDDEVOLUCAO";
            Cad.PrimaryKey = "CODDEVOLUCAO";
            Cad.Text = "Cadastro de Devolução";
            Cad.OnInsert += new InsertEventHandler(inserir);
            Cad.OnUpdate += new UpdateConsultEventHandler(alterar);
            Cad.FormConsult.ShowInTaskbar = true;
            Cad.FormConsult.Icon = DevolucaoApp.Properties.Resources.a_icon_041;
            Cad.Show();
        }

        /// <summary>
        /// Code arrives as the selected record's key. If it is 0, only the warning is shown;
        /// otherwise Code comes back as the edited key, or 0 if the edit was cancelled or failed.
        /// </summary>
        private static void alterar(ref int Code)
        {
            S = new Form1();
            Global.TelaDados(ref Code, "Primeiro Selecione um Registro para alterar", S);
            S.Dispose();
        }
        /// <summary>
        /// Code comes back as 0 when the insert form is cancelled or throws, following Global.Run.
        /// </summary>
        private static void inserir(out int Code)
        {
            S = new Form1();
            Code = Global.Run(S);
            S.Dispose();
        }

    }
}
