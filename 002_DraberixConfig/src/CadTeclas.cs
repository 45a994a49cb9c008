/*
 * Opens a searchable grid over the CMTTECLAS key codes and descriptions, and hands its insert and
 * update events to two handlers. Each handler builds a new frmCmtTeclas dialog, runs it through a
 * Global helper and then disposes it.
 */
using System.Data.Common;
using System.Windows.Forms;

using it.Forms;
using it.Serialization;
using it.Solus;
using it.Dialog;
using Draberix;
using Draberix.Models;
using Draberix.Db;
using Draberix.Forms;



namespace Draberix.Config
{
    public static class CadTeclas
    {

        #region Fields (1)

        /// <summary>
        /// Shared by both handlers and replaced on every call, so after Dispose it still points at
        /// the last, already disposed dialog.
        /// </summary>
        static frmCmtTeclas S;

        #endregion Fields

        #region Methods (3)

        // Public Methods (1) 

        public static void Cadastrar()
        {
            Draberix.Forms.Register Rg = new Draberix.Forms.Register(Global.Db.Dados);
            Rg.Text = "Consulta Avançada - Teclas";
            Rg.AddColumn("Cód. Teclas", "CODTECLA", 90);
            Rg.AddColumn("Descrição", "DESCRICAO", 90);
            Rg.SQL = "SELECT CODTECLA, DESCRICAO FROM CMTTECLAS";
            Rg.PrimaryKey = "CODTECLA";
            Rg.OnInsert += new Draberix.Forms.InsertEventHandler(Rg_OnInsert);
            Rg.OnUpdate += new Draberix.Forms.UpdateConsultEventHandler(Rg_OnUpdate);
            Rg.Show();
        }

        // Private Methods (2) 

        private static void Rg_OnUpdate( ref int Code )
        {
            S = new frmCmtTeclas();
            // Code is passed by reference along with the message text, so TelaDados may change it.
            Global.TelaDados(ref Code, "Primeiro selecione uma tecla para alterar", S);
            S.Dispose();
        }

        private static void Rg_OnInsert( out int Code )
        {
            S = new frmCmtTeclas();
            // The out parameter must be set before returning, and it takes whatever Global.Run
            // returns for the dialog.
            Code = Global.Run(S);
            S.Dispose();
        }

        #endregion Methods
    }
}
