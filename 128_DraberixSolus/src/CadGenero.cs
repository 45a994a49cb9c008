/*
 * Sets up a genre registry grid over the CDGENEROS table, keyed by CODGENERO, and wires its insert
 * and update events to handlers. Each handler opens a new mdfCadGenero form, stores it in the
 * shared field S, and disposes it when done.
 */
namespace Draberix.Solus
{
    using Draberix.Forms;
    using Draberix.Models;
    using System.Windows.Forms;

    public static class CadGenero
    {
        /// <summary>
        /// Replaced on every insert or update and disposed before the handler returns, so it is not
        /// usable afterward.
        /// </summary>
        public static mdfCadGenero S;

        public static void Cadastrar()
        {
            Register rg = new Register(Global.Dados.db);
            rg.AddColumn("Código", "CODGENERO", 60, HorizontalAlignment.Right);
            rg.AddColumn("Descrição", "DESCRICAO", 250, HorizontalAlignment.Left);
            rg.AddColumn("Imagem", "IMAGEM", 250, HorizontalAlignment.Left);
            rg.AddColumn("Inativo", "INATIVO", 60, HorizontalAlignment.Center);
            rg.SQL = "SELECT CODGENERO, DESCRICAO, IMAGEM, INATIVO FROM CDGENEROS";
            rg.PrimaryKey = "CODGENERO";
            rg.Text = "Cadastro de gêneros";
            rg.OnInsert += new InsertEventHandler(Rg_OnInsert);
            rg.OnUpdate += Rg_OnUpdate;
            rg.Show();
        }

        private static void Rg_OnUpdate(ref int Code)
        {
            S = new mdfCadGenero();
            // Code goes by ref, so TelaDados can change the value the grid receives.
            Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", S);
            S.Dispose();
        }

        public static void Rg_OnInsert(out int Code)
        {
            S = new mdfCadGenero();
            // The out Code handed back to the grid is whatever Global.Run returns for this form.
            Code = Global.Run(S);
            S.Dispose();
        }
    }
}
