using System;
using System.Drawing;
using System.Windows.Forms;
using bsDraberix.Checker;
using Draberix.Checker.Historico;
using Draberix.Controls.AccessControl;
using Draberix.Dialog;
using Draberix.Solus.Comanda;
using Draberix.Solus.Comanda.ML;
using mdDraberix.Checker.Portaria;

namespace Draberix.Checker
{
    /// <summary>
    /// The gate: a tab's consumption by its number, its block and unblock, the tab leaving (each kept in the tab
    /// history), and the menu of the Checker's screens (consumption, tab limit, clients, about).
    /// </summary>
    public class frmPrincipal : Form
    {
        private readonly talsatorAccess_Server mainAccess = new talsatorAccess_Server();
        private readonly bsCOMANDAS comandas = new bsCOMANDAS(dtDraberix.Checker.Global.dados.db, dtDraberix.Checker.Global.dados.par);
        private readonly bsHISTORICOCOMANDA historico = new bsHISTORICOCOMANDA(dtDraberix.Checker.Global.dados.db, FNC.DtMovto);
        private readonly MenuStrip menu = new MenuStrip { Name = "menuPrincipal" };
        private readonly TextBox txtComanda = new TextBox { Name = "txtComanda", Location = new Point(90, 40), Width = 100 };
        private readonly Button btnConsultar = new Button { Name = "btnConsultar", Text = "Consultar", Location = new Point(200, 38) };
        private readonly Button btnBloquear = new Button { Name = "btnBloquear", Text = "Bloquear", Location = new Point(285, 38) };
        private readonly Button btnDesbloquear = new Button { Name = "btnDesbloquear", Text = "Desbloquear", Location = new Point(370, 38), Width = 90 };
        private readonly Button btnSaida = new Button { Name = "btnSaida", Text = "Saída", Location = new Point(470, 38) };
        private readonly ListView lvItens = new ListView { Name = "lvItens", Location = new Point(10, 75), Size = new Size(600, 280), View = View.Details, FullRowSelect = true };
        private readonly Label lblTotal = new Label { Name = "lblTotal", Location = new Point(10, 365), Width = 600, Font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold) };

        public frmPrincipal()
        {
            Text = "DRABERIX.Checker - " + FNC.strNomeEmpresa;
            ClientSize = new Size(620, 400);
            StartPosition = FormStartPosition.CenterScreen;

            ToolStripMenuItem port = new ToolStripMenuItem("Portaria");
            port.DropDownItems.Add("Consumação", null, delegate { using (frmConsumacao f = new frmConsumacao()) f.ShowDialog(); });
            port.DropDownItems.Add("Limite de comanda", null, delegate { using (frmLimiteComanda f = new frmLimiteComanda()) f.ShowDialog(); });
            port.DropDownItems.Add("Clientes", null, delegate { CadastrarCliente.Cadastrar(mainAccess); });
            port.DropDownItems.Add("Sair", null, delegate { Close(); });
            ToolStripMenuItem ajuda = new ToolStripMenuItem("Ajuda");
            ajuda.DropDownItems.Add("Sobre", null, delegate { using (frmAbout f = new frmAbout()) f.ShowDialog(); });
            menu.Items.AddRange(new ToolStripItem[] { port, ajuda });
            MainMenuStrip = menu;

            lvItens.Columns.Add("Produto", 280);
            lvItens.Columns.Add("Qtde", 70, HorizontalAlignment.Right);
            lvItens.Columns.Add("Preço", 100, HorizontalAlignment.Right);
            lvItens.Columns.Add("Total", 100, HorizontalAlignment.Right);
            Controls.Add(new Label { Text = "Comanda", Location = new Point(10, 43), Width = 75 });
            Controls.AddRange(new Control[] { txtComanda, btnConsultar, btnBloquear, btnDesbloquear, btnSaida, lvItens, lblTotal, menu });
            AcceptButton = btnConsultar;
            btnConsultar.Click += delegate { Consultar(); };
            btnBloquear.Click += delegate { Bloquear(enmTipoHistorico.BLOQUEIO); };
            btnDesbloquear.Click += delegate { Bloquear(enmTipoHistorico.DESBLOQUEIO); };
            btnSaida.Click += delegate { Saida(); };
        }

        private int CodComanda { get { return Draberix.Class.ConvertValue.ToInt(txtComanda.Text); } }

        private void Consultar()
        {
            lvItens.Items.Clear();
            lblTotal.Text = "";
            if (!comandas.existeComanda(CodComanda))
            {
                Msg.Warning("Comanda não encontrada!");
                return;
            }
            decimal total = 0;
            foreach (mdCOMANDAITENS i in comandas.listarItensComanda(CodComanda))
            {
                lvItens.Items.Add(new ListViewItem(new[] { i.Descricao, i.QTDE.ToString("0.###"), i.PRECOVENDA.ToString("N2"), i.VLRTOTAL.ToString("N2") }));
                total += i.VLRTOTAL;
            }
            lblTotal.Text = "Consumo: R$ " + total.ToString("N2");
        }

        private void Bloquear(enmTipoHistorico tipo)
        {
            if (!comandas.existeComanda(CodComanda))
            {
                Msg.Warning("Comanda não encontrada!");
                return;
            }
            if (comandas.BloquearComanda(historico.preencheHistorico(0, CodComanda, tipo, FNC.CodUser)))
                Msg.Information(tipo == enmTipoHistorico.BLOQUEIO ? "Comanda bloqueada." : "Comanda desbloqueada.");
            else
                Msg.Error("Não foi possível alterar a comanda!");
        }

        /// <summary>The tab leaves through the gate: 083 unlinks its customer, stamps the exit and writes the SA history.</summary>
        private void Saida()
        {
            if (!comandas.existeComanda(CodComanda))
            {
                Msg.Warning("Comanda não encontrada!");
                return;
            }
            MdCliente cliente = new dtDraberix.Checker.Portaria.PESQUISAS().clienteComanda(CodComanda);
            if (new dtDraberix.Checker.Portaria.dtCLIENTES().delisgaClienteComanda(historico.preencheHistorico(cliente.codCliente, CodComanda, enmTipoHistorico.SAIDA, FNC.CodUser)))
                Msg.Information("Saída registrada.");
            else
                Msg.Error("Não foi possível registrar a saída!");
        }
    }
}
