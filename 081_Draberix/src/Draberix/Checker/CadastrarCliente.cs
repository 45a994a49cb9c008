/*
 * Opens a grid of client records from CDCLIENTES and connects its insert, update and consult
 * events to a client detail form. Cadastrar must run before any handler, because it stores the
 * access object in a static field that each handler passes to a new form. Each handler creates a
 * fresh form, hands it to CADASTRO and then disposes it.
 */
using Draberix.Forms;
using Draberix.Models;
using Draberix.Controls.AccessControl;
using Draberix.Sql_Assistant;
using dtDraberix.Checker;

namespace Draberix.Checker
{
    public static class CadastrarCliente
    {
        /// <summary>
        /// Replaced on every handler call; after a handler returns it still references the form
        /// that handler disposed.
        /// </summary>
        public static frmCadastroClientes S;
        static Draberix.Controls.AccessControl.talsatorAccess_Server mainAccess;
        
        public static void Cadastrar(talsatorAccess_Server MAINACCESS)
        {
            mainAccess = MAINACCESS;
            Draberix.Forms.Register Rg = new Register(Global.dados.db);
            Rg.FormConsult.ShowIcon = false;
            Rg.AddColumn("CódCli", "CODCLI", 50);
            Rg.AddColumn("Comanda", "CODCOMANDA", 60, System.Windows.Forms.HorizontalAlignment.Center);
            Rg.AddColumn("Cliente", "RAZAOSOCIAL", 150);
            Rg.AddColumn("CPF", "CPF", 90);
            Rg.AddColumn("RG", "RG", 90);
            Rg.AddColumn("Doc. Estrang.", "DOCESTRANGEIRO", 90);
            Rg.AddColumn("Fone", "FONE", 90);
            Rg.AddColumn("Bloq.", "BLOQCLI", 50);
            Rg.AddColumn("Dt.Cadastro", "DTCADAST", 80, System.Windows.Forms.HorizontalAlignment.Right);
            Rg.AddColumn("Dt.Alteração", "DTALTER", 80, System.Windows.Forms.HorizontalAlignment.Right);
            Rg.AddColumn("Inativo", "INATIVO", 50, System.Windows.Forms.HorizontalAlignment.Center);
            Rg.SQL = " SELECT CL.CODCLI, CL.CODCOMANDA, CL.RAZAOSOCIAL, CL.CPF, CL.RG, CL.DOCESTRANGEIRO, CL.FONE,  CL.BLOQCLI, CL.DTCADAST, CL.DTALTER, CL.INATIVO  FROM CDCLIENTES CL ";
            Rg.PrimaryKey = "CODCLI";
            Rg.Text = "Cadastro de Clientes";
            // The insert handler gets an out code, while update and consult receive the current
            // code by ref.
            Rg.OnInsert += new Draberix.Forms.InsertEventHandler(Rg_OnInsert);
            Rg.OnUpdate += new Draberix.Forms.UpdateConsultEventHandler(Rg_OnUpdate);
            Rg.OnToConsult += new Draberix.Forms.UpdateConsultEventHandler(Rg_OnToConsult);
            Rg.Show();
        }

        static void Rg_OnToConsult(ref int Code)
        {
            S = new frmCadastroClientes(mainAccess);
            // Code is passed by ref with the message for the case where no record is selected, and
            // the form opens in consult mode.
            CADASTRO.TelaDados(ref Code, "Primeiro selecione um registro para consultar!", S, enmStatusForm.Consulta);
            S.Dispose();
        }

        static void Rg_OnUpdate(ref int Code)
        {
            S = new frmCadastroClientes(mainAccess);
            // TipoCrud is set before TelaDados so the form knows it is editing an existing record.
            S.TipoCrud = enmCrud.Update;
            CADASTRO.TelaDados(ref Code, "Primeiro selecione um registro para alterar!", S, enmStatusForm.Alterar);
            S.Dispose();
        }

        static void Rg_OnInsert(out int Code)
        {
            S = new frmCadastroClientes(mainAccess);
            S.TipoCrud = enmCrud.Insert;
            // The new record's code is whatever CADASTRO.Run returns for the form.
            Code = CADASTRO.Run(S);
            S.Dispose();
        }
    }    
}
