/*
 * Opens a list window of groups joined to their genre and attaches insert and update handlers
 * before showing it. Each handler creates a new mdfCadGrupo in the shared field S, gets a record
 * code through Global, then disposes the form.
 */
using Draberix.Database;
using Draberix.Forms;
using Draberix.Functions;
using System.Windows.Forms;

namespace Draberix.Solus
{
    public static class CadGrupo
    {
        /// <summary>
        /// Holds the form most recently created by either handler, and still refers to it after
        /// Dispose.
        /// </summary>
        public static mdfCadGrupo S;

        /// <summary>
        /// Abre o cadastro de grupos, com inclusão e alteração.
        /// </summary>
        public static void Cadastrar()
        {
            Register rg = new Register(Global.Dados.db);

            // The key column has width 0, so it takes no visible space, and PrimaryKey below names
            // it.
            rg.AddColumn("IDGRUPO", "IDGRUPO", 0, HorizontalAlignment.Right, "", false);
            rg.AddColumn("Cod. Grupo", "GR.CODGRUPO", 85, HorizontalAlignment.Right);
            rg.AddColumn("Grupo", "GR.GRUPO", 205);
            rg.AddColumn("Cod. Genero", "GR.CODGENERO", 90, HorizontalAlignment.Right);
            rg.AddColumn("Gênero", "G.DESCRICAO", 264);
            rg.AddColumn("Inativo", "GR.INATIVO", 60, HorizontalAlignment.Center);

            // The left outer join keeps groups whose genre code has no match in CDGENEROS, and
            // their genre description comes back null.
            rg.SQL = "SELECT GR.IDGRUPO, GR.CODGRUPO, GR.GRUPO, GR.CODGENERO, G.DESCRICAO AS GENERO, GR.INATIVO FROM CDGRUPOS GR LEFT OUTER JOIN CDGENEROS G ON(G.CODGENERO = GR.CODGENERO) ";
            rg.PrimaryKey = "IDGRUPO";
            rg.Text = "Cadastro de grupo";
            rg.OnInsert += new InsertEventHandler(Rg_OnInsert);
            rg.OnUpdate += new UpdateConsultEventHandler(Rg_OnUpdate);
            rg.Show();
        }

        private static void Rg_OnUpdate(ref int Code)
        {
            S = new mdfCadGrupo();
            // Code goes by ref into Global.TelaDados together with the message for when no row is
            // selected.
            Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", S);
            S.Dispose();
        }

        public static void Rg_OnInsert(out int Code)
        {
            S = new mdfCadGrupo();
            // The out parameter takes whatever Global.Run returns for the form.
            Code = Global.Run(S);
            S.Dispose();
        }
    }
}
