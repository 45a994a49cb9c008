using System.Windows.Forms;

namespace Draberix.Config
{
    /// <summary>Main window of the CFG: its menu opens the registers of the configuration and nothing more.</summary>
    public class frmPrincipal : Form
    {
        private readonly MenuStrip menu = new MenuStrip { Name = "menuPrincipal" };

        public frmPrincipal()
        {
            Text = "CFG - " + Global.Db.Dados.SQL("SELECT RAZAOSOCIAL FROM EMPRESA WHERE CODLOJA = 1").ToString();
            Icon = DRABERIX.Config.Properties.Resources.CFG;
            WindowState = FormWindowState.Maximized;

            ToolStripMenuItem cad = new ToolStripMenuItem("Cadastros");
            cad.DropDownItems.Add("Empresas", null, delegate { CadEmpr.Cadastrar(); });
            cad.DropDownItems.Add("Contabilistas", null, delegate { CadContabilistas.Cadastrar(); });
            cad.DropDownItems.Add("Origens", null, delegate { CadOrigem.Cadastrar(); });
            cad.DropDownItems.Add("Turnos de trabalho", null, delegate { CadTurnoTrabalho.Cadastrar(); });

            ToolStripMenuItem pdv = new ToolStripMenuItem("PDV");
            pdv.DropDownItems.Add("TEF", null, delegate { CadTef.Cadastrar(); });
            pdv.DropDownItems.Add("SAT", null, delegate { FrmCadSat.Cadastrar(); });
            pdv.DropDownItems.Add("ECF", null, delegate { FrmCadEcf.Cadastrar(); });
            pdv.DropDownItems.Add("Teclados", null, delegate { CadTeclado.Cadastrar(); });
            pdv.DropDownItems.Add("NFP do PDV", null, delegate { CadNfpPdv.Cadastrar(); });
            pdv.DropDownItems.Add("Parâmetros do PDV", null, delegate { ParametrosPdv(); });

            ToolStripMenuItem cmt = new ToolStripMenuItem("Comandas");
            cmt.DropDownItems.Add("Comutadoras", null, delegate { CadComutadoras.Cadastrar(); });
            cmt.DropDownItems.Add("Teclas", null, delegate { CadTeclas.Cadastrar(); });
            cmt.DropDownItems.Add("Justificativas", null, delegate { CadJustificativaComanda.Consultar(); });

            ToolStripMenuItem sis = new ToolStripMenuItem("Sistema");
            sis.DropDownItems.Add("Sair", null, delegate { Close(); });

            menu.Items.AddRange(new ToolStripItem[] { cad, pdv, cmt, sis });
            MainMenuStrip = menu;
            Controls.Add(menu);
        }

        /// <summary>The tills' parameters (PARAM_PDV): the register list opens frmParamPdv to insert or edit one.</summary>
        public static void ParametrosPdv()
        {
            Draberix.Forms.Register Rg = new Draberix.Forms.Register(Global.Db.Dados);
            Rg.Text = "Parâmetros do PDV";
            Rg.AddColumn("PDV", "PDV", 90);
            Rg.AddColumn("Descrição", "DESCRICAO", 300);
            Rg.SQL = "SELECT PDV, DESCRICAO FROM PARAM_PDV";
            Rg.PrimaryKey = "PDV";
            Rg.OnInsert += delegate (out int Code) { Code = Global.Run(new frmParamPdv()); };
            Rg.OnUpdate += delegate (ref int Code) { Global.TelaDados(ref Code, "Primeiro selecione um PDV para alterar", new frmParamPdv()); };
            Rg.Show();
        }
    }
}
