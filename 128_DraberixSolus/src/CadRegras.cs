/*
 * Lists the tax rules in CDREGRAS in a grid and opens a frmCadRegras form to insert or change a
 * rule. Cadastrar must run first. It stores the user code in a static field, wires Incluir and
 * Alterar as the grid's insert and update handlers, and shows the grid. Each handler puts a new
 * form in the static field S, passes it to a Global helper, and then disposes it.
 */
using Draberix.Models;
using Draberix.Forms;
using Draberix.Database;
using Draberix.Class;
using Draberix.Sql_Assistant;
using System.Windows.Forms;

namespace Draberix.Solus
{
    public class CadRegras
    {
        /// <summary>
        /// Holds only the form of the handler call that is running. Each call replaces it and
        /// disposes it before returning, so it must not be used after a handler ends.
        /// </summary>
        public static frmCadRegras S;

        /// <summary>
        /// Only Cadastrar sets this. Until it runs, forms get the default value 0.
        /// </summary>
        static int codUsuario;

        public static void Alterar(ref int Code)
        {
            S = new frmCadRegras(codUsuario);
            Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", S);
            S.Dispose();
        }

        public static void Consultar(ref int Code)
        {
            S = new frmCadRegras(codUsuario);
            Global.TelaDados(ref Code, "Primeiro selecione uma registro para consultar", S);
            S.Dispose();
        }

        public static void Incluir(out int Code)
        {
            S = new frmCadRegras(codUsuario);
            Code = Global.Run(S);
            S.Dispose();
        }

        // codUser identifica o usuário logado no sistema, utilizado ao gravar as regras.
        public static void Cadastrar(int codUser)
        {
            // This is stored before the grid is shown, so forms opened later from the grid's
            // insert and update events get this user code.
            codUsuario = codUser;
            Register r = new Register(Global.Dados.db);

            r.AddColumn("Código", "IDREGRA", 45, HorizontalAlignment.Right);
            r.AddColumn("Local", "TIPOREGRA", 150, HorizontalAlignment.Left, "", false);
            r.AddColumn("Sit. Trib.", "SITTRIB", 60);
            r.AddColumn("CFOP", "CODCFOP", 60);
            r.AddColumn("% Icms", "PERCICMS", 45, HorizontalAlignment.Right, "##0.0000", false);
            r.AddColumn("Tipo Icms", "TIPOICMS", 60, HorizontalAlignment.Left, "", false);
            r.AddColumn("Descrição Alíquota", "DESCRCAD", 145);
            r.AddColumn("Inativo", "INATIVO", 45, HorizontalAlignment.Center);

            // The CASE expressions turn the stored letter into labels. 'P' shows 'Cadastro de
            // Produtos', the rate's PERCENTUAL from CDALIQUOTA and 'Débito'. 'E' shows 'Entrada de
            // Notas', the rule's own PERCICMSCR and 'Crédito'. The LEFT JOINs keep rules whose
            // CODTRIB or CODALIQ has no match, with empty columns.
            r.SQL = "SELECT R.IDREGRA, CASE R.TIPOREGRA WHEN 'P' THEN 'Cadastro de Produtos' WHEN 'E' THEN 'Entrada de Notas' ELSE '' END AS TIPOREGRA, " +
                "T.SITTRIB, R.CODCFOP, " +
                " CASE R.TIPOREGRA WHEN 'P' THEN A.PERCENTUAL WHEN 'E' THEN R.PERCICMSCR ELSE '' END AS PERCICMS, " +
                " CASE R.TIPOREGRA WHEN 'P' THEN 'Débito' WHEN 'E' THEN 'Crédito' ELSE '' END AS TIPOICMS, " +
                " A.DESCRCAD, R.INATIVO FROM CDREGRAS R " +
                " LEFT JOIN CDTRIBUTACAO T ON R.CODTRIB = T.CODTRIB " +
                " LEFT JOIN CDALIQUOTA A ON R.CODALIQ = A.CODALIQ";

            r.PrimaryKey = "IDREGRA";
            r.Text = "Cadastro de Regras de Situação Tributária, CFOP e Alíquota de ICMS";

            // Only the insert and update events are wired here.
            r.OnInsert += new InsertEventHandler(Incluir);
            r.OnUpdate += new UpdateConsultEventHandler(Alterar);

            r.Show();
        }
    }
}
