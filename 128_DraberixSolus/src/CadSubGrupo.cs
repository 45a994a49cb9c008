/*
 * Configures a Register over Global.Dados.db that lists subgroups with their group and genre, and
 * wires its insert and update events to handlers that each open a new mdfCadSubGrupo through a
 * Global helper, then dispose it.
 */
using System.Windows.Forms;
using Draberix.Forms;

namespace Draberix.Solus
{
    public static class CadSubGrupo
    {
        /// <summary>
        /// Shared by both handlers and replaced on each call, so after a handler returns it holds a
        /// disposed form.
        /// </summary>
        static mdfCadSubGrupo S;
        public static void Cadastrar()
        {
            Register rg = new Register(Global.Dados.db);
            // Width 0 column carrying the key that PrimaryKey names below.
            rg.AddColumn("IDSUBGRUPO", "IDSUBGRUPO", 0, HorizontalAlignment.Right, "", false);
            rg.AddColumn("Cód. SubGrupo", "SG.CODSUBGRUPO", 85, HorizontalAlignment.Right);
            rg.AddColumn("Descrição", "DESCRICAO", 205, HorizontalAlignment.Left);
            rg.AddColumn("Cód. Grupo", "SG.CODGRUPO", 85, HorizontalAlignment.Right);
            rg.AddColumn("Grupo", "GR.GRUPO", 205, HorizontalAlignment.Left);
            rg.AddColumn("Cód. Gênero", "SG.CODGENERO", 90, HorizontalAlignment.Right);
            rg.AddColumn("Gênero", "G.DESCRICAO", 264, HorizontalAlignment.Left);
            rg.AddColumn("Inativo", "SG.INATIVO", 60, HorizontalAlignment.Center);

            // Inner joins drop subgroups without a matching group or genre, and the genre must
            // equal both the subgroup's and the group's CODGENERO.
            rg.SQL = "SELECT SG.IDSUBGRUPO, SG.CODSUBGRUPO, SG.DESCRICAO, SG.CODGRUPO, GR.GRUPO, SG.CODGENERO, G.DESCRICAO AS GENERO, SG.INATIVO " +
                     "FROM CDSUBGRUPOS SG " +
                     "INNER JOIN CDGRUPOS GR ON(GR.CODGRUPO = SG.CODGRUPO) " +
                     "INNER JOIN CDGENEROS G ON(G.CODGENERO = SG.CODGENERO AND G.CODGENERO = GR.CODGENERO) ";
            rg.PrimaryKey = "IDSUBGRUPO";
            rg.Text = "Cadastro de subgrupos";
            rg.OnInsert += Rg_OnInsert;
            rg.OnUpdate += Rg_OnUpdate;
            rg.Show();
        }

        public static void Rg_OnUpdate(ref int Code)
        {
            S = new mdfCadSubGrupo();
            // Code goes by ref so the helper can read the selected key and change it.
            Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", S);
            S.Dispose();
        }

        public static void Rg_OnInsert(out int Code)
        {
            S = new mdfCadSubGrupo();
            // The key reported to the Register is whatever Global.Run returns.
            Code = Global.Run(S);
            S.Dispose();
        }
    }
}
