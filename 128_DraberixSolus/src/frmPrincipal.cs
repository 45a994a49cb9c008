using System;
using System.Windows.Forms;
using Draberix.Models;

namespace Draberix.Solus
{
    /// <summary>Main menu of the ERP back office: the registers, screens and reports the ERP's own code offers.</summary>
    public class frmPrincipal : mdlMain
    {
        private readonly CustomLogin login;
        private readonly MenuStrip menu = new MenuStrip { Name = "menuPrincipal" };

        public frmPrincipal(CustomLogin aLogin)
        {
            login = aLogin;
            Text = "Solus - " + Usr.Loja.Descricao;
            WindowState = FormWindowState.Maximized;

            ToolStripMenuItem cad = new ToolStripMenuItem("Cadastros");
            Item(cad, "Categorias", CadCategoria.Cadastrar);
            Item(cad, "Gêneros", CadGenero.Cadastrar);
            Item(cad, "Grupos", CadGrupo.Cadastrar);
            Item(cad, "Subgrupos", CadSubGrupo.Cadastrar);
            Item(cad, "Eventos", CadEvento.Cadastrar);
            Item(cad, "Regras de tributação", delegate { CadRegras.Cadastrar(Usr.Codigo); });
            Item(cad, "Tipos de produto", CadTipo_Produto.Cadastrar);
            Item(cad, "Documentos de transporte", delegate { CadTransporte.Cadastrar(Sls.codEmpresa, Global.Dados.db, Usr.Codigo); });

            ToolStripMenuItem mov = new ToolStripMenuItem("Produtos");
            Item(mov, "Alteração em lote", delegate { using (frmAlteracaoLote f = new frmAlteracaoLote(Sls.codEmpresa)) f.ShowDialog(); });
            Item(mov, "Consultar produtos", delegate { Consultar.Produto(Global.Dados.par.Compras.IdCdTipoEstoque, 0); });

            ToolStripMenuItem rel = new ToolStripMenuItem("Relatórios");
            Draberix.Report.Reports.MontarMenu(ref rel);

            ToolStripMenuItem sis = new ToolStripMenuItem("Sistema");
            Item(sis, "Trocar usuário", delegate { if (login.Show()) { Usr.Loja = login.Loja; Sls.Inicialize(Global.Dados.db); Text = "Solus - " + Usr.Loja.Descricao; } });
            Item(sis, "Sair", delegate { Close(); });
            sis.DropDownItems.AddRange(GetUtilMenu());

            menu.Items.AddRange(new ToolStripItem[] { cad, mov, rel, sis });
            MainMenuStrip = menu;
            Controls.Add(menu);
            UserLogged(login.Usuario);
        }

        private static void Item(ToolStripMenuItem pai, string texto, Action acao)
        {
            ToolStripMenuItem it = new ToolStripMenuItem(texto);
            it.Click += delegate
            {
                try { acao(); }
                catch (Exception ex) { Global.logEv.Save(ex); Draberix.Dialog.Msg.Error(ex.Message); }
            };
            pai.DropDownItems.Add(it);
        }
    }
}
