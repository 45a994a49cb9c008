using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Solus.EnviaProdPDV;

namespace Draberix.Config
{
    /// <summary>Main window of the CFG: its menu opens the registers of the configuration and sends the loads to the
    /// installed PDVs (Cargas), whose progress is written to the list box below the menu.</summary>
    public class frmPrincipal : Form
    {
        private readonly MenuStrip menu = new MenuStrip { Name = "menuPrincipal" };
        private readonly ListBox listBoxProcessos = new ListBox { Name = "listBoxProcessos", Dock = DockStyle.Fill };
        private readonly ProgressBar progressBar = new ProgressBar { Name = "progressBar", Dock = DockStyle.Bottom };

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
            pdv.DropDownItems.Add("Carga de parâmetros", null, delegate { Carga("Carga de parâmetros", () => Cargas.cargaParametros(PdvsInstalados())); });
            pdv.DropDownItems.Add("Carga de produtos alterados", null, delegate
            {
                bool semItens;
                DateTime ultDataAlter = new FuncoesSynoza(Global.Db.dbu, Global.Db.Dados).AtuDtProd();
                Carga("Carga de produtos alterados", () => Cargas.cargaProdutos(ultDataAlter, progressBar, PdvsInstalados(), out semItens));
            });
            pdv.DropDownItems.Add("Carga de produtos selecionados", null, delegate
            {
                // The selection advances the bar once per listed product and up to twice per group.
                progressBar.Maximum = 3 * Global.Db.Dados.SQL("SELECT COUNT(*) FROM CDPRODUTOS").ToInt();
                Carga("Carga de produtos selecionados", () => Cargas.cargaProdutosSelecionados(progressBar, PdvsInstalados()));
            });
            pdv.DropDownItems.Add("Carga completa de produtos", null, delegate { Carga("Carga completa de produtos", () => Cargas.cargaProdutosCompleta(progressBar, PdvsInstalados())); });

            ToolStripMenuItem cmt = new ToolStripMenuItem("Comandas");
            cmt.DropDownItems.Add("Comutadoras", null, delegate { CadComutadoras.Cadastrar(); });
            cmt.DropDownItems.Add("Teclas", null, delegate { CadTeclas.Cadastrar(); });
            cmt.DropDownItems.Add("Justificativas", null, delegate { CadJustificativaComanda.Consultar(); });

            ToolStripMenuItem sis = new ToolStripMenuItem("Sistema");
            sis.DropDownItems.Add("Sair", null, delegate { Close(); });

            menu.Items.AddRange(new ToolStripItem[] { cad, pdv, cmt, sis });
            MainMenuStrip = menu;
            Controls.AddRange(new Control[] { listBoxProcessos, progressBar, menu });
            Cargas.listBoxProcessos = listBoxProcessos;
        }

        /// <summary>The tills the loads go to: those installed (PARAM_PDV.INSTALADO), as the loads themselves pick them.</summary>
        private static int[] PdvsInstalados()
        {
            DataSet ds = Global.Db.Dados.AsDataset("SELECT PDV FROM PARAM_PDV WHERE INSTALADO = 'S'");
            return ds.Tables.Count == 0 ? new int[0] : ds.Tables[0].Rows.Cast<DataRow>().Select(r => ConvertValue.ToInt(r["PDV"])).ToArray();
        }

        /// <summary>Writes the load's name to the list box, runs it and writes how it ended.</summary>
        private static void Carga(string nome, Func<bool> carga)
        {
            Cargas.enviar_mostraListaProcesso(nome + "...");
            if (carga())
                Cargas.enviar_mostraInfo("  " + nome + " enviada.");
            else
                Cargas.enviar_mostraErro("  " + nome + " não foi enviada.");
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
