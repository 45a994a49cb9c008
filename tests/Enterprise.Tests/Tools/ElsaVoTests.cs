using System;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using Draberix.ElsaVo.Business;
using Draberix.Framework.Data;
using ElsaVoRecarga;
using Xunit;

namespace Enterprise.Tests.Tools
{
    /// <summary>
    /// 187 ElsaVo's top-up jobs on the server database (187_Draberix/elsavo.sql), calling clsRetornoCargaTabelas in the
    /// order its screens and the PDV's Synoza service call it, with the provider's address in param_elsavo pointed at
    /// the loopback provider stand-in.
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

        readonly CultureInfo cultura = Thread.CurrentThread.CurrentCulture;
        readonly ProvedorRecarga provedor;
        readonly DatabaseConnection db;
        readonly clsRetornoCargaTabelas rv;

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
            db = new DatabaseConnection("SQLSERVER", "127.0.0.1", NovaBase(), "sa", "sa");
            db.ExecuteNonQuery("INSERT INTO param_elsavo (id_empresa, url, nome_primario, loja_primaria, senha_primaria, versao) VALUES (1, '" + provedor.Url + "', 'caixa', 'LOJA1', 's3nha', '3.90')");
            string msg;
            rv = new clsRetornoCargaTabelas(db, out msg) { codPdv = "1", ufPdv = "SP", codOperadorCaixa = "7" };
            Assert.Equal("", msg);
        }

        public void Dispose()
        {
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

        /// <summary>An online top-up as the PDV's service sells it (TransacaoRecargaOnline); gives the provider's NSU.</summary>
        string RecargaOnline(int compra)
        {
            XmlDocument xml;
            string msg, nsu;
            clsVariaveis_Globais par;
            var produto = new clsProdutoTransacao { codCompra = compra, codigoProduto = "V10", valorProduto = "25,00", DDD = "11", fone = "987654321", dataHoraOperacao = DateTime.Now.ToString("ddMMyyHHmm") };
            Assert.True(rv.recebeXml_TransacaoRecargaOnline(produto, out xml, out msg, out par), msg);
            Assert.True(rv.preencheObjetoRecarga(xml, out msg, out nsu, out _), msg);
            rv.objRecarga.produto = produto.codigoProduto;
            Assert.True(rv.persistirRecargas(out msg), msg);
            return nsu;
        }

        // Job: load the operator and product tables from the provider (ucCargaDeProdutos, "1 - Atualizar Produtos").
        [Fact]
        public void OperatorAndProductTablesLoaded()
        {
            XmlDocument xml;
            string msg, m1, m2, m3;
            Assert.True(rv.recebeXml_TransacaoCargadeTabelas(out xml, out msg), msg);
            Assert.True(rv.preencheObjetosCargaDeTabelas(xml, out msg), msg);
            Assert.True(rv.persisteOperadoras(out m1) & rv.persisteProdutos(out m2) & rv.persisteEstadosAtuantes(out m3), m1 + m2 + m3);
            Assert.Equal(new[] { "TIM", "VIVO" }, rv.listaOperadorasAtuantesUF("SP").Select(o => o.codigoOperadora));
            Assert.Equal("TIM", rv.listaOperadorasAtuantesUF("RJ").Single().codigoOperadora);
            Assert.Equal(new[] { "T20", "TPIN", "V10" }, rv.listaTodosProdutos().Select(p => p.codigoProduto).OrderBy(c => c));
        }

        // Job: an online top-up is sold, stored with the provider's NSU, then confirmed to the provider.
        [Fact]
        public void OnlineTopUpSoldAndConfirmed()
        {
            string nsu = RecargaOnline(501);
            Assert.Equal("987654321", db.GetDataTable("SELECT fone FROM elsavo_venda WHERE nsu = '" + nsu + "'").Rows[0][0]);
            XmlDocument xml;
            string msg;
            Assert.True(rv.recebeXml_ConfirmacaoRecarga(501, 0, out xml, out msg), msg);
            Assert.True(rv.AtualizaConfirmacaoRecarga(501));
            Assert.True(provedor.Vendas.Single().Confirmada);
            Assert.Equal(0, Convert.ToInt32(db.GetDataTable("SELECT cod_retorno FROM elsavo_venda WHERE num_recarga = '501'").Rows[0][0]));
        }

        // Job: a PIN top-up (ucRecargaPin): the provider's PIN is stored with the sale.
        [Fact]
        public void PinTopUpStoredWithItsPin()
        {
            XmlDocument xml;
            string msg, nsu;
            Assert.True(rv.recebeXml_TransacaoRecargaPIN(1234567, "TPIN", 789456, DateTime.Now.ToString("ddMMyyHHmm"), out xml, out msg), msg);
            Assert.True(rv.preencheObjetoRecarga(xml, out msg, out nsu), msg);
            Assert.True(rv.persistirRecargas(out msg), msg);
            Assert.Equal(provedor.Vendas.Single().Pin, db.GetDataTable("SELECT pin FROM elsavo_venda WHERE num_recarga = '1234567'").Rows[0][0]);
        }

        // Job: list the day's pending transactions (ucListaPendencias): the unconfirmed top-up is listed, the confirmed one is not.
        [Fact]
        public void PendingTopUpsListed()
        {
            RecargaOnline(601);
            string nsu = RecargaOnline(602);
            XmlDocument xml;
            string msg;
            Assert.True(rv.recebeXml_ConfirmacaoRecarga(601, 0, out xml, out msg), msg);
            Assert.True(rv.ReceberXml_ListaPendencias(DateTime.Today, out xml, out msg), msg);
            var pendente = rv.preencheObjetoListaPendencias(xml, out msg).Single();
            Assert.Equal(602, pendente.compra);
            Assert.Equal(nsu, pendente.nsu.ToString());
            Assert.Equal(25m, pendente.valor);
        }
    }
}
