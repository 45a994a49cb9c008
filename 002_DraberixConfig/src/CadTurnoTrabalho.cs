/*
 * Lists work shifts from CDTURNOTRABALHO in a Register grid and wires its insert and update events
 * to handlers. Each handler builds a fresh frmCadTurnoTrabalho, passes it to a Global helper along
 * with the ref or out code, and then disposes it.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using Draberix.Models;
using Draberix.Forms;
using Draberix.Report;
using Draberix.Functions;
using Draberix.Params;
using Draberix.Config;
using Draberix.Serialization;

namespace Draberix.Config
{
    public class CadTurnoTrabalho
    {
        /// <summary>
        /// Shared by every handler, each of which replaces it with a new form and disposes that
        /// form after the call, so between calls it holds a disposed form.
        /// </summary>
        public static frmCadTurnoTrabalho S;

        private static void Rg_OnUpdate(ref int Code)
        {
            S = new frmCadTurnoTrabalho();
            // Code arrives by ref, so TelaDados can read and change it; the text is passed along
            // with the form.
            Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", S);
            S.Dispose();
        }

        private static void Rg_OnConsult(ref int Code)
        {
            S = new frmCadTurnoTrabalho();
            Global.TelaDados(ref Code, "Primeiro selecione um registro para consultar", S);
            S.Dispose();
        }

        private static void Rg_OnInsert(out int Code)
        {
            S = new frmCadTurnoTrabalho();
            // Whatever Global.Run returns is handed back through the out parameter.
            Code = Global.Run(S);
            S.Dispose();
        }

        public static void Cadastrar()
        {
            Register C;
            C = new Register(Global.Db.Dados);
            // The columns are added in the same order as the SELECT returns them, with widths of
            // 45, 240, 70, 70 and 60.
            C.AddColumn("ID", "IDCDTURNOTRABALHO", 45, HorizontalAlignment.Right);
            C.AddColumn("Descrição", "DESCRICAO", 240);
            C.AddColumn("Período De", "HRPERIODODE", 70, HorizontalAlignment.Center);
            C.AddColumn("Período Até", "HRPERIODOATE", 70, HorizontalAlignment.Center);
            C.AddColumn("Inativo", "INATIVO", 60, HorizontalAlignment.Center);
            C.SQL = @"SELECT IDCDTURNOTRABALHO, DESCRICAO, HRPERIODODE, HRPERIODOATE, INATIVO FROM CDTURNOTRABALHO";
            C.PrimaryKey = "IDCDTURNOTRABALHO";
            C.Text = "Consulta Avançada - Turnos de Trabalho";
            C.OnInsert += new InsertEventHandler(Rg_OnInsert);
            C.OnUpdate += new UpdateConsultEventHandler(Rg_OnUpdate);
            C.Show();
        }
    }
}
