/*
 * Opens a browse grid over CDTIPOPRODUTO rows and wires its insert and update events to handlers.
 * Each handler opens a CadTipoProduto form, passes it to a Global helper, then disposes it.
 */
using Draberix.Database;
using Draberix.Params;
using Draberix.Class;
using System.Windows.Forms;
using Draberix.Forms;
using Draberix.Models;
using Draberix.Dialog;

namespace Draberix.Solus
{
    public static class CadTipo_Produto
    {
        /// <summary>
        /// Holds the form for the current insert or update call. Each handler replaces it and
        /// disposes it before returning.
        /// </summary>
        private static CadTipoProduto S;
        
        public static void Cadastrar()
        {
            Register Rg;

            Rg = new Register(Global.Dados.db);
            // The column field names are the same ones the SQL below selects, so renaming a column
            // means changing both places.
            Rg.AddColumn("Código", "CODTIPOPRODUTO", 60, HorizontalAlignment.Right);
            Rg.AddColumn("Descrição", "DESCRICAO", 250, HorizontalAlignment.Left);
            Rg.AddColumn("Vende", "VENDE", 60, HorizontalAlignment.Center);
            Rg.AddColumn("Inativo", "INATIVO", 60, HorizontalAlignment.Center);

                                      //1       2         3       4        
            Rg.SQL = "SELECT CODTIPOPRODUTO, DESCRICAO, VENDE, INATIVO FROM CDTIPOPRODUTO ";
            Rg.PrimaryKey = "CODTIPOPRODUTO";
            Rg.Text = "Cadastro de tipos de produtos";
            Rg.OnInsert += new InsertEventHandler(Rg_OnInsert);
            Rg.OnUpdate += new UpdateConsultEventHandler(Rg_OnUpdate);
            Rg.Show();
        }
 
        public static void Rg_OnUpdate(ref int Code)
        {
            S = new CadTipoProduto();
            // Code arrives by reference from the grid and is handed on together with the form and
            // the message text.
            Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", S);
            S.Dispose();
        }

        public static void Rg_OnInsert(out int Code)
        {
            S = new CadTipoProduto();
            // The value returned by Global.Run goes back to the grid through the out parameter.
            Code = Global.Run(S);
            S.Dispose();
        }
    }
}
