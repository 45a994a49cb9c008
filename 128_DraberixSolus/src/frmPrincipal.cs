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

            Item(cad, "Clientes", CadClientes);

            ToolStripMenuItem mov = new ToolStripMenuItem("Produtos");
            Item(mov, "Cadastro de produtos", CadProdutos);
            Item(mov, "Alteração em lote", delegate { using (frmAlteracaoLote f = new frmAlteracaoLote(Sls.codEmpresa)) f.ShowDialog(); });
            Item(mov, "Consultar produtos", delegate { Consultar.Produto(Global.Dados.par.Compras.IdCdTipoEstoque, 0); });

            ToolStripMenuItem pdv = new ToolStripMenuItem("PDV");
            Item(pdv, "Enviar carga aos PDVs", delegate
            {
                if (new Draberix.Solus.EnviaCargaPDV.EnviaCargaPDV(Global.Dados.db, Global.Dados.dbu, Global.Dados.sa).Processa(DateTime.Now))
                    Draberix.Dialog.Msg.Information("Carga enviada.");
            });

            // 136 references 128 as 132 does, so its screen is opened by name too.
            Item(pdv, "Enviar produtos aos PDVs", delegate { using (Form f = (Form)Activator.CreateInstance(Type.GetType("Draberix.Solus.EnviaProdPDV.frmAtualizaProdutos, Draberix.Solus.EnviaProdPDV", true), Global.Dados.dbu, Global.Dados.db, true)) f.ShowDialog(); });

            ToolStripMenuItem efd = new ToolStripMenuItem("EFD");
            // 132 references 128, so its screen is opened by name (132's build puts its dlls beside the program).
            Item(efd, "EFD-Contribuições (PIS/COFINS)", delegate { using (Form f = (Form)Activator.CreateInstance(Type.GetType("Draberix.Solus.EFD.PisCofins.UI.Forms.GeradorSped, Draberix.Solus.EFD.PisCofins", true), Global.Dados.db, Global.Dados.par, Sls.codEmpresa)) f.ShowDialog(); });

            ToolStripMenuItem rel = new ToolStripMenuItem("Relatórios");
            Draberix.Report.Reports.MontarMenu(ref rel);

            ToolStripMenuItem sis = new ToolStripMenuItem("Sistema");
            Item(sis, "Trocar usuário", delegate { if (login.Show()) { Usr.Loja = login.Loja; Sls.Inicialize(Global.Dados.db); Text = "Solus - " + Usr.Loja.Descricao; UserLogged(login.Usuario); } });
            // 084's access control: profiles, their users and the permissions of USR_ACCESS.
            Item(sis, "Controle de Acesso", delegate { using (Draberix.Controls.AccessControl.frmConfig f = new Draberix.Controls.AccessControl.frmConfig()) { f.DB = Global.Dados.db; f.ShowDialog(); } });
            Item(sis, "Sair", delegate { Close(); });
            sis.DropDownItems.AddRange(GetUtilMenu());

            menu.Items.AddRange(new ToolStripItem[] { cad, mov, pdv, efd, rel, sis });
            MainMenuStrip = menu;
            Controls.Add(menu);
        }

        /// <summary>The status bar exists once mdlMain's Load has run: the signed-in user is shown then.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UserLogged(login.Usuario);
        }

        /// <summary>Product register: the list of CDPRODUTOS, inserting and editing through frmCadProdutos.</summary>
        public static void CadProdutos()
        {
            Draberix.Forms.Register rg = new Draberix.Forms.Register(Global.Dados.db);
            rg.AddColumn("Código", "CODPROD", 70, HorizontalAlignment.Right);
            rg.AddColumn("Código de barras", "CODBARRA", 120);
            rg.AddColumn("Descrição", "DESCRICAO", 300);
            rg.AddColumn("Preço venda", "PRECOVEND", 90, HorizontalAlignment.Right);
            rg.AddColumn("Inativo", "INATIVO", 60, HorizontalAlignment.Center);
            rg.SQL = "SELECT CODPROD, CODBARRA, DESCRICAO, PRECOVEND, INATIVO FROM CDPRODUTOS ";
            rg.PrimaryKey = "CODPROD";
            rg.Text = "Cadastro de produtos";
            rg.OnInsert += delegate (out int Code) { using (frmCadProdutos f = new frmCadProdutos()) Code = Global.Run(f); };
            rg.OnUpdate += delegate (ref int Code) { using (frmCadProdutos f = new frmCadProdutos()) Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", f); };
            rg.Show();
        }

        /// <summary>Customer register: the list of CDCLIENTES, inserting and editing through frmCliente.</summary>
        public static void CadClientes()
        {
            Draberix.Forms.Register rg = new Draberix.Forms.Register(Global.Dados.db);
            rg.AddColumn("Código", "CODCLI", 70, HorizontalAlignment.Right);
            rg.AddColumn("Razão social", "RAZAOSOCIAL", 300);
            rg.AddColumn("CPF", "CPF", 110);
            rg.AddColumn("CNPJ", "CNPJ", 130);
            rg.AddColumn("Inativo", "INATIVO", 60, HorizontalAlignment.Center);
            rg.SQL = "SELECT CODCLI, RAZAOSOCIAL, CPF, CNPJ, INATIVO FROM CDCLIENTES ";
            rg.PrimaryKey = "CODCLI";
            rg.Text = "Cadastro de clientes";
            rg.OnInsert += delegate (out int Code) { using (frmCliente f = new frmCliente()) Code = Global.Run(f); };
            rg.OnUpdate += delegate (ref int Code) { using (frmCliente f = new frmCliente()) Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", f); };
            rg.Show();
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
