/*
 * Opens a searchable grid of accountant records read from CDCONTABILISTAS and hooks insert and
 * update actions to a data-entry form. Cadastrar sets the columns, query, key and title on a
 * Register bound to Global.Db.Dados, subscribes the handlers, then shows it. Each handler creates
 * a fresh frmCadContabilistas, passes it to a Global helper, and disposes it afterward.
 */
using System;
using System.Windows.Forms;
using Draberix.Forms;
using Draberix.Class;

namespace Draberix.Config
{
    public class CadContabilistas
    {
        /// <summary>
        /// Shared by every handler; each one overwrites it with a new form and disposes that form,
        /// so after a handler returns it refers to a disposed form.
        /// </summary>
        public static frmCadContabilistas S;
        /// <summary>
        /// Code goes by reference to Global.TelaDados together with a prompt asking the user to
        /// select an accountant first.
        /// </summary>
        static private void Rg_OnUpdate(ref Int32 Code)
        {
            S = new frmCadContabilistas();
            Global.TelaDados(ref Code, "Primeiro selecione um Contabilista para alterar", S);
            S.Dispose();
        }
        static private void Rg_OnConsult(ref Int32 Code)
        {
            S = new frmCadContabilistas();
            Global.TelaDados(ref Code, "Primeiro selecione uma registro para consultar", S);
            S.Dispose();
        }
        /// <summary>
        /// Code is an out parameter, filled from the value Global.Run returns for the form.
        /// </summary>
        static private void Rg_OnInsert(out Int32 Code)
        {
            S = new frmCadContabilistas();
            Code = Global.Run(S);
            S.Dispose();
        }
        public static void Cadastrar()
        {
            Register Rg = new Register(Global.Db.Dados);
            Rg.AddColumn("ID", "IDCONTABILISTA", 45, HorizontalAlignment.Right);
            Rg.AddColumn("Nome", "DESCRICAO", 240);
            Rg.AddColumn("CRC", "CRC", 240, HorizontalAlignment.Left);
            Rg.AddColumn("CPF", "CPF", 240, HorizontalAlignment.Left);
            Rg.AddColumn("CNPJ", "CNPJ", 240, HorizontalAlignment.Left);
            Rg.AddColumn("Inativo", "INATIVO", 60, HorizontalAlignment.Center);
            Rg.SQL = "SELECT IDCONTABILISTA, DESCRICAO, CRC, CPF, CNPJ, INATIVO FROM CDCONTABILISTAS";
            // Must name the same field as the first SQL column and first grid column,
            // IDCONTABILISTA.
            Rg.PrimaryKey = "IDCONTABILISTA";
            Rg.Text = "Consulta Avançada - Contabilistas";
            Rg.OnInsert += new InsertEventHandler(Rg_OnInsert);
            Rg.OnUpdate += new UpdateConsultEventHandler(Rg_OnUpdate);
            Rg.Show();

        }
    }
}
