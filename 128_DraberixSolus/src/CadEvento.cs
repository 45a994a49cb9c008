/*
 * Sets up a list screen for events read from CDEVENTO and connects its insert, update and view
 * actions to an event form. Cadastrar gives the Register three columns, the query, key and title,
 * then attaches the three handlers before calling Show. Each handler creates a new frmCadEvento in
 * S, runs it through Global, and disposes it.
 */
using Draberix.Forms;
using Draberix.Models;
using Draberix.Functions;
using Draberix.Solus.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Draberix.Solus
{
    public class CadEvento
    {
        /// <summary>
        /// Each handler overwrites this shared static field with a new form, so it holds only the
        /// most recently created form.
        /// </summary>
        public static frmCadEvento S;

        public static void Alterar(ref int Code) { S = new frmCadEvento(); Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", S); S.Dispose(); }
        public static void Consultar(ref int Code) { S = new frmCadEvento(); Global.TelaDados(ref Code, enmStatusForm.e_Consultar, "Primeiro selecione uma registro para consultar!", S); S.Dispose(); }
        public static void Incluir(out int Code) { S = new frmCadEvento(); Code = Global.Run(S); S.Dispose(); }

        public static void Cadastrar()
        {
            Register R = new Register(Global.Dados.db);
            
            R.AddColumn("Id", "IDEVENTO", 90, HorizontalAlignment.Center, "");
            R.AddColumn("Descrição", "DESCRICAO", 300);
            R.AddColumn("Inativo", "INATIVO", 90, HorizontalAlignment.Center);

            // The CASE turns the INATIVO flag into 'S' when it equals 1 and 'N' for anything else,
            // NULL included.
            R.SQL = "SELECT IDEVENTO, DESCRICAO, CASE INATIVO WHEN 1 THEN 'S' ELSE 'N' END AS INATIVO FROM CDEVENTO";
            R.PrimaryKey = "IDEVENTO";
            R.Text = "Cadastro de Evento";

            // The handlers are attached before Show so the list's insert, update and view actions
            // reach the static methods above.
            R.OnInsert += new InsertEventHandler(Incluir);
            R.OnUpdate += new UpdateConsultEventHandler(Alterar);
            R.OnToConsult += new UpdateConsultEventHandler(Consultar);

            R.Show();
        }
    }
}
