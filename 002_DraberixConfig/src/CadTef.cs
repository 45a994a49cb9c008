/*
 * Shows a query grid of the CDTEF table, with ID, description and installed columns, and opens a
 * frmCadTef form for insert and update. Cadastrar builds the Register on Global.Db.Dados, sets its
 * columns, SQL and key, subscribes the handlers and shows it. Each handler replaces S with a new
 * form and disposes it once Global returns.
 */
using Draberix.Forms;
using Draberix.Models;

namespace Draberix.Config
{

    public class CadTef
    {

        public static frmCadTef S;

        static void Rg_OnUpdate(ref int Code)
        {
            S = new frmCadTef();
            Global.TelaDados(ref Code, "Primeiro selecione um teclado para alterar", S);
            S.Dispose();
        }
        static void Rg_OnConsult(ref int Code)
        {
            S = new frmCadTef();
            Global.TelaDados(ref Code, "Primeiro selecione uma registro para consultar", S);
            S.Dispose();
        }
        /// <summary>
        /// Code is an out parameter, so its value comes only from what Global.Run returns for the
        /// form.
        /// </summary>
        static void Rg_OnInsert(out int Code)
        {
            S = new frmCadTef();
            Code = Global.Run(S);
            S.Dispose();
        }

        public static void Cadastrar()
        {
            Draberix.Forms.Register Rg = new Draberix.Forms.Register(Global.Db.Dados);

            Rg.AddColumn("ID", "IDTEF", 45, System.Windows.Forms.HorizontalAlignment.Right);
            Rg.AddColumn("Descrição", "DESCRICAO", 240);
            Rg.AddColumn("Instalado", "INSTALADO", 60, System.Windows.Forms.HorizontalAlignment.Center);

            Rg.SQL = "SELECT IDTEF, DESCRICAO, INSTALADO FROM CDTEF";
            Rg.PrimaryKey = "IDTEF";
            Rg.Text = "Consulta Avançada - TEF";
            Rg.OnInsert += new InsertEventHandler(Rg_OnInsert);
            Rg.OnUpdate += new UpdateConsultEventHandler(Rg_OnUpdate);

            Rg.Show();
        }
    }
}
