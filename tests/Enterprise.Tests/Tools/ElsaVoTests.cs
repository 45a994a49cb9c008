using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Draberix.ElsaVo.Business;
using Draberix.ElsaVo.Visual;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using ElsaVoRecarga;
using Enterprise.Tests.OldStack;
using Xunit;

namespace Enterprise.Tests.Tools
{
    /// <summary>
    /// 187 ElsaVo's top-up jobs from its menu (frmMenu, as Program.Main opens it): the screens connect through their own
    /// new DatabaseConnection(), that is DraberixDbSetting.xml beside the program, here naming a fresh database with
    /// 187_Draberix/elsavo.sql and a param_elsavo row pointing at the loopback provider stand-in.
    /// </summary>
    [Collection("ErpLibs.Db")]
    public class ElsaVoTests : IDisposable, IClassFixture<ElsaVoTests.Provedor>
    {
        /// <summary>One provider for the class's tests, stopped after them.</summary>
        public class Provedor : IDisposable
        {
            public readonly ProvedorRecarga Servidor = new ProvedorRecarga(18187, "LOJA1", "caixa", "s3nha");
            public void Dispose() { Servidor.Dispose(); }
        }

        static readonly string arquivo = AppDomain.CurrentDomain.BaseDirectory + "DraberixDbSetting.xml";
        readonly CultureInfo cultura = Thread.CurrentThread.CurrentCulture;
        readonly ProvedorRecarga provedor;
        readonly DatabaseConnection db;
        readonly frmMenu menu = new frmMenu();

        public ElsaVoTests(Provedor p)
        {
            provedor = p.Servidor;
            provedor.Operadoras.Clear();
            provedor.Vendas.Clear();
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var tim = new Operadora { Codigo = "TIM", Nome = "TIM", Estados = { "SP", "RJ" } };
            tim.Produtos.Add(new Produto { Codigo = "T20", Nome = "TIM 20", PrecoCompra = 19, PrecoVenda = 20, Minimo = 20, Maximo = 20, Validade = 30, Modelo = "ONLINE" });
            tim.Produtos.Add(new Produto { Codigo = "TPIN", Nome = "TIM PIN 15", PrecoCompra = 14, PrecoVenda = 15, Minimo = 15, Maximo = 15, Validade = 90, Modelo = "PIN" });
            provedor.Operadoras.Add(tim);
            provedor.Operadoras.Add(new Operadora { Codigo = "VIVO", Nome = "VIVO", Estados = { "SP" }, Produtos = { new Produto { Codigo = "V10", Nome = "VIVO 10 A 50", PrecoVenda = 10, Minimo = 10, Maximo = 50, Incremento = 5, PrecoVariavel = true, Modelo = "AMBOS" } } });
            string nome = NovaBase();
            Assert.True(XmlFileHelper.Serialize(arquivo, new DraberixDbSetting { Provider = "SQLSERVER", Server = "127.0.0.1", Database = nome, User = "sa", Password = "sa" }));
            db = new DatabaseConnection("SQLSERVER", "127.0.0.1", nome, "sa", "sa");
            db.ExecuteNonQuery("INSERT INTO param_elsavo (id_empresa, url, nome_primario, loja_primaria, senha_primaria, versao) VALUES (1, '" + provedor.Url + "', 'caixa', 'LOJA1', 's3nha', '3.90')");
            menu.Show();
        }

        public void Dispose()
        {
            menu.Close();
            File.Delete(arquivo);
            Thread.CurrentThread.CurrentCulture = cultura;
        }

        static string NovaBase([CallerFilePath] string src = "")
        {
            string nome = "elsavo_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + nome + ";User ID=sa;Password=sa;Pooling=false;"))
            {
                c.Open();
                new SqlCommand(File.ReadAllText(Path.Combine(Path.GetDirectoryName(src), "../../../187_Draberix/elsavo.sql")), c).ExecuteNonQuery();
            }
            return nome;
        }

        /// <summary>Opens a screen from its menu button; it loads (and reads the database) as it is shown.</summary>
        T Tela<T>(string botao) where T : Control
        {
            ((Button)Ui.Find(menu, botao)).PerformClick();
            return (T)Ui.Find(menu, typeof(T).Name);
        }

        static T Ctl<T>(Control tela, string nome) where T : Control { return (T)Ui.Find(tela, nome); }

        /// <summary>A key released on a control, through the screen's own handler.</summary>
        static void Tecla(Control tela, string handler, Keys tecla)
        {
            tela.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tela, new object[] { tela, new KeyEventArgs(tecla) });
        }

        static void Escolhe(Control tela, string lista, string valor)
        {
            var lbx = Ctl<ListBox>(tela, lista);
            lbx.SelectedValue = valor;
            Tecla(tela, lista + "_KeyUp", Keys.Enter);
        }

        static void Digita(Control tela, string caixa, string texto)
        {
            Ctl<TextBox>(tela, caixa).Text = texto;
            Tecla(tela, caixa + "_KeyUp", Keys.Enter);
        }

        /// <summary>"4 - Recarga Online": operator, product, amount when it varies, the phone twice, then Confirma.</summary>
        ucRecargaOnline RecargaOnline(ucRecargaOnline tela, string operadora, string produto, string valor, string ddd, string fone)
        {
            Escolhe(tela, "lbxOperadoras", operadora);
            Escolhe(tela, "lbxProdutos", produto);
            if (valor != null) Digita(tela, "txtValor", valor);
            Digita(tela, "txtDDD", ddd);
            Digita(tela, "txtFone", fone);
            Digita(tela, "txtConfirmaDDD", ddd);
            Digita(tela, "txtConfirmaFone", fone);
            Ctl<Button>(tela, "btnConfirma").PerformClick();
            return tela;
        }

        /// <summary>"3 - Recarga Pin": operator and PIN product, then Confirma.</summary>
        ucRecargaPin RecargaPin(string operadora, string produto)
        {
            var tela = Tela<ucRecargaPin>("btnRecargaPIN");
            Escolhe(tela, "lbxOperadoras", operadora);
            Escolhe(tela, "lbxProdutosPin", produto);
            Ctl<Button>(tela, "btnConfirmaRecargaPin").PerformClick();
            return tela;
        }

        /// <summary>Each row's columns, joined by a space.</summary>
        List<string> Linhas(string sql)
        {
            return db.GetDataTable(sql).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToList();
        }

        // Job "1 - Atualizar Produtos": the screen loads the provider's operators, their states and products as it opens.
        [Fact]
        public void ProductsUpdatedFromTheMenu()
        {
            var tela = Tela<ucCargaDeProdutos>("btnCargaTabelas");
            Assert.Equal("LISTA DE PRODUTOS ATUALIZADA COM SUCESSO", Ctl<TextBox>(tela, "txtMsg").Text);
            Assert.Equal("Receber Produtos", Ctl<Button>(tela, "btnReceberProdutos").Text);
            Assert.Equal(new[] { "TIM", "VIVO" }, Linhas("SELECT cod_operadora FROM elsavo_operadora ORDER BY cod_operadora"));
            Assert.Equal(new[] { "TIM RJ", "TIM SP", "VIVO SP" }, Linhas("SELECT codigo_operadora, estado_atuante FROM elsavo_operadora_estado ORDER BY codigo_operadora, estado_atuante"));
            Assert.Equal(new[] { "T20", "TPIN", "V10" }, Linhas("SELECT codigo_produto FROM elsavo_produto ORDER BY codigo_produto"));
        }

        // Job "2 - Listar Produtos" after a table load: the grid lists the products of the carriers of the store's state (SP).
        [Fact]
        public void ProductsOfTheStoresStateListed()
        {
            provedor.Operadoras.Add(new Operadora { Codigo = "OI", Nome = "OI", Estados = { "RJ" }, Produtos = { new Produto { Codigo = "O10", Nome = "OI 10", PrecoVenda = 10, Minimo = 10, Maximo = 10, Modelo = "ONLINE" } } });
            Tela<ucCargaDeProdutos>("btnCargaTabelas");
            var grid = Ctl<DataGridView>(Tela<ucListarProdutos>("btnListarProdutos"), "gridProdutos");
            Assert.Equal(new[] { "T20", "TPIN", "V10" }, ((List<clsProdutos>)grid.DataSource).Select(p => p.codigoProduto));
        }

        // Job "4 - Recarga Online" for two numbers, the second after Nova Recarga: each sold, stored and confirmed.
        [Fact]
        public void TwoOnlineTopUpsSoldStoredAndConfirmed()
        {
            Tela<ucCargaDeProdutos>("btnCargaTabelas");
            var tela = RecargaOnline(Tela<ucRecargaOnline>("btnRecargaOnline"), "TIM", "T20", null, "11", "987654321");
            Assert.Equal("RECARGA REALIZADA COM SUCESSO", Ctl<TextBox>(tela, "txtMsgRecargaOnline").Text);
            Ctl<Button>(tela, "btnReinicia").PerformClick();
            RecargaOnline(tela, "VIVO", "V10", "25", "21", "912345678");
            Assert.Equal("RECARGA REALIZADA COM SUCESSO", Ctl<TextBox>(tela, "txtMsgRecargaOnline").Text);

            Assert.Equal(new[] { "11987654321 20.00", "21912345678 25.00" }, provedor.Vendas.Select(v => v.Ddd + v.Fone + " " + v.Valor.ToString(CultureInfo.InvariantCulture)));
            Assert.All(provedor.Vendas, v => Assert.True(v.Confirmada));
            Assert.Equal(provedor.Vendas.Select(v => v.Compra + " " + v.Fone + " " + v.Nsu), Linhas("SELECT num_recarga, fone, nsu FROM elsavo_venda ORDER BY codigo"));
        }

        // The online screen's own check: Enter on an empty phone number does not open the confirmation.
        [Fact]
        public void EmptyPhoneNumberRefused()
        {
            Tela<ucCargaDeProdutos>("btnCargaTabelas");
            var tela = Tela<ucRecargaOnline>("btnRecargaOnline");
            Escolhe(tela, "lbxOperadoras", "TIM");
            Escolhe(tela, "lbxProdutos", "T20");
            Digita(tela, "txtDDD", "11");
            Digita(tela, "txtFone", "");
            Assert.False(Ctl<GroupBox>(tela, "groupBox2").Enabled);
            Assert.Equal("INFORME OS DADOS DO TELEFONE", Ctl<TextBox>(tela, "txtMsgRecargaOnline").Text);
            Assert.Empty(provedor.Vendas);
        }

        // Job "3 - Recarga Pin": the provider's PIN is stored with the sale.
        [Fact]
        public void PinTopUpStoredWithItsPin()
        {
            Tela<ucCargaDeProdutos>("btnCargaTabelas");
            var tela = RecargaPin("TIM", "TPIN");
            Assert.Equal("RECARGA REALIZADA COM SUCESSO", Ctl<TextBox>(tela, "txtMsgRecargaPin").Text);
            Assert.Equal(provedor.Vendas.Single().Pin, Linhas("SELECT pin FROM elsavo_venda").Single());
        }

        /// <summary>A pending row of "5 - Listar Pendências" sent with an option (2 confirm, 3 cancel): the row, Enter, the option, Enter, the send button.</summary>
        static string Pendencia(Control tela, int linha, int opcao)
        {
            Ctl<DataGridView>(tela, "gridPendencias").Rows[linha].Selected = true;
            Tecla(tela, "gridPendencias_KeyUp", Keys.Enter);
            var opcoes = Ctl<ListBox>(tela, "lbxOpcoesPendencias");
            Assert.True(opcoes.Enabled);
            opcoes.SelectedIndex = opcao;
            Tecla(tela, "lbxOpcoesPendencias_KeyUp", Keys.Enter);
            var enviar = Ctl<Button>(tela, "btnEnviarOpcaoPendencia");
            Assert.True(enviar.Enabled);
            enviar.PerformClick();
            return Ctl<TextBox>(tela, "txtMsgPendencias").Text;
        }

        // Job "5 - Listar Pendências": the day's two unconfirmed PIN sales are listed (the confirmed online one is not);
        // the first is confirmed, then the other cancelled, at the provider and in the local rows.
        [Fact]
        public void PendingTopUpsConfirmedAndCancelled()
        {
            Tela<ucCargaDeProdutos>("btnCargaTabelas");
            RecargaPin("TIM", "TPIN");
            RecargaPin("TIM", "TPIN");
            RecargaOnline(Tela<ucRecargaOnline>("btnRecargaOnline"), "TIM", "T20", null, "11", "987654321");
            var tela = Tela<ucListaPendencias>("btnListaPendencias");
            Ctl<MaskedTextBox>(tela, "txtDataConsulta").Text = DateTime.Today.ToString("dd/MM/yyyy");
            Ctl<Button>(tela, "btnConsultaPendencia").PerformClick();
            var grid = Ctl<DataGridView>(tela, "gridPendencias");
            Assert.Equal("SELECIONE A PENDÊNCIA", Ctl<TextBox>(tela, "txtMsgPendencias").Text);
            Assert.True(grid.Enabled);
            var pins = provedor.Vendas.Where(v => v.Pin != null).ToList();
            Assert.Equal(pins.Select(v => v.Compra), ((List<listaPendencias>)grid.DataSource).Select(p => p.compra.ToString()));

            Assert.Equal("PENDÊNCIA CONFIRMADA COM SUCESSO", Pendencia(tela, 0, 2));
            Assert.Equal(pins[1].Compra, ((List<listaPendencias>)grid.DataSource).Single().compra.ToString());
            Assert.Equal("PENDÊNCIA CANCELADA COM SUCESSO", Pendencia(tela, 0, 3));
            Assert.Empty((List<listaPendencias>)grid.DataSource);

            Assert.True(pins[0].Confirmada && !pins[0].Cancelada && pins[1].Cancelada && !pins[1].Confirmada);
            Assert.Equal(new[] { pins[0].Compra + " " + pins[0].Nsu + " 0", pins[1].Compra + " " + pins[1].Nsu + " 1" },
                Linhas("SELECT num_recarga, nsu, cod_retorno FROM elsavo_venda WHERE num_transacao IS NULL ORDER BY codigo"));
        }

        // "5 - Listar Pendências" with a login the provider refuses: its message is shown, the grid stays disabled.
        [Fact]
        public void PendingListRefusedShowsTheProviderMessage()
        {
            db.ExecuteNonQuery("UPDATE param_elsavo SET senha_primaria = 'outra'");
            var tela = Tela<ucListaPendencias>("btnListaPendencias");
            Ctl<MaskedTextBox>(tela, "txtDataConsulta").Text = DateTime.Today.ToString("dd/MM/yyyy");
            Ctl<Button>(tela, "btnConsultaPendencia").PerformClick();
            Assert.Equal("Loja, usuario ou senha invalidos", Ctl<TextBox>(tela, "txtMsgPendencias").Text);
            Assert.False(Ctl<DataGridView>(tela, "gridPendencias").Enabled);
        }

        // A variable amount off the product's increment by less than half of it (25,30 on steps of 5) is refused.
        [Fact]
        public void AmountOffTheIncrementRefused()
        {
            Tela<ucCargaDeProdutos>("btnCargaTabelas");
            var tela = Tela<ucRecargaOnline>("btnRecargaOnline");
            Escolhe(tela, "lbxOperadoras", "VIVO");
            Escolhe(tela, "lbxProdutos", "V10");
            Digita(tela, "txtValor", "25,30");
            Assert.StartsWith("Valor de incremento incorreto", Ctl<TextBox>(tela, "txtMsgRecargaOnline").Text);
            Assert.Equal("", Ctl<TextBox>(tela, "txtValor").Text);
        }

        // Enter on Confirma clicks it, which moves focus to Nova Recarga: the key's release there keeps the result shown.
        [Fact]
        public void EnterReleasedAfterAnOnlineTopUpKeepsItsResult()
        {
            Tela<ucCargaDeProdutos>("btnCargaTabelas");
            var tela = RecargaOnline(Tela<ucRecargaOnline>("btnRecargaOnline"), "TIM", "T20", null, "11", "987654321");
            Tecla(tela, "btnReinicia_KeyUp", Keys.Enter);
            Assert.Equal("RECARGA REALIZADA COM SUCESSO", Ctl<TextBox>(tela, "txtMsgRecargaOnline").Text);
        }

        // The same on the PIN screen: the release on Nova Recarga keeps the result shown.
        [Fact]
        public void EnterReleasedAfterAPinTopUpKeepsItsResult()
        {
            Tela<ucCargaDeProdutos>("btnCargaTabelas");
            var tela = RecargaPin("TIM", "TPIN");
            Tecla(tela, "btnReiniciaRecarga_KeyUp", Keys.Enter);
            Assert.Equal("RECARGA REALIZADA COM SUCESSO", Ctl<TextBox>(tela, "txtMsgRecargaPin").Text);
        }
    }
}
