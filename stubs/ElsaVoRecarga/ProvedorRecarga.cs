// Stands in for the mobile top-up provider (integracao_xml.php) that 187 ElsaVo form-POSTs to: on 127.0.0.1 it checks
// the store's login, answers the table load from its catalogue, sells online and PIN top-ups (each kept, pending until
// confirmed or cancelled), takes confirmations and lists the pending top-ups of a day, in the <cellcard> XML ElsaVo reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace ElsaVoRecarga
{
    public class Produto
    {
        public string Codigo, Nome, Modelo = "ONLINE";
        public decimal PrecoCompra, PrecoVenda, Minimo, Maximo, Incremento;
        public bool PrecoVariavel;
        public int Validade;
        public DateTime Atualizacao = DateTime.Today;
    }

    public class Operadora
    {
        public string Codigo, Nome;
        public DateTime Atualizacao = DateTime.Today;
        public List<string> Estados = new List<string>();
        public List<Produto> Produtos = new List<Produto>();
    }

    public class Venda
    {
        public int Transacao, CodOnline, Nsu;
        public string Compra, Produto, Operadora, Ddd, Fone, Pin, Lote, Serie;
        public decimal Valor;
        public DateTime Data, Vencimento;
        public bool Confirmada, Cancelada;
    }

    public class ProvedorRecarga : IDisposable
    {
        const string Versao = "3.90";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>The catalogue's amounts come with a decimal comma: the till reads them in pt-BR and sends its sales' amounts with a dot.</summary>
        static readonly CultureInfo Br = new CultureInfo("pt-BR");
        readonly HttpListener listener = new HttpListener();
        readonly string loja, nome, senha;
        readonly Random sorteio = new Random();
        int ultimoNsu;

        public List<Operadora> Operadoras = new List<Operadora>();
        public List<Venda> Vendas = new List<Venda>();
        public string Url { get; private set; }

        public ProvedorRecarga(int porta, string loja, string nome, string senha)
        {
            this.loja = loja; this.nome = nome; this.senha = senha;
            Url = "http://127.0.0.1:" + porta + "/integracao_xml.php";
            listener.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            listener.Start();
            Task.Run(Servir);
        }

        async Task Servir()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                string corpo;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.ASCII)) corpo = r.ReadToEnd();
                string xml;
                lock (Vendas) xml = Responder(Campos(corpo));
                byte[] b = Encoding.GetEncoding("ISO-8859-1").GetBytes(xml);
                ctx.Response.ContentType = "text/xml; charset=ISO-8859-1";
                ctx.Response.ContentLength64 = b.Length;
                ctx.Response.OutputStream.Write(b, 0, b.Length);
                ctx.Response.Close();
            }
        }

        static Dictionary<string, string> Campos(string corpo)
        {
            var d = new Dictionary<string, string>();
            foreach (string par in corpo.Split('&'))
            {
                int i = par.IndexOf('=');
                if (i > 0) d[WebUtility.UrlDecode(par.Substring(0, i))] = WebUtility.UrlDecode(par.Substring(i + 1));
            }
            return d;
        }

        static string Campo(Dictionary<string, string> f, string nome)
        {
            string v;
            return f.TryGetValue(nome, out v) ? v.Trim() : "";
        }

        static string Erro(string mensagem)
        {
            return "<cellcard><versao>" + Versao + "</versao><erro><mensagem>" + WebUtility.HtmlEncode(mensagem) + "</mensagem></erro></cellcard>";
        }

        static string Tag(string nome, object valor)
        {
            return "<" + nome + ">" + WebUtility.HtmlEncode(Convert.ToString(valor, Inv)) + "</" + nome + ">";
        }

        static string Data(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss", Inv); }

        string Responder(Dictionary<string, string> f)
        {
            if (Campo(f, "loja_primaria") != loja || Campo(f, "nome_primario") != nome || Campo(f, "senha_primaria") != senha)
                return Erro("Loja, usuario ou senha invalidos");
            switch (Campo(f, "codigo_transacao"))
            {
                case "1": return Tabelas();
                case "2": return Recarga(f, 2);
                case "3": return Recarga(f, 3);
                case "4": return Confirmacao(f);
                case "5": return Pendentes(f);
                default: return Erro("Transacao desconhecida");
            }
        }

        string Tabelas()
        {
            var s = new StringBuilder("<cellcard>" + Tag("versao", Versao) + Tag("codigoTransacao", 1) + "<operadoras>" + Tag("qtdOperadoras", Operadoras.Count));
            foreach (var o in Operadoras)
            {
                s.Append("<operadora>" + Tag("codigoOperadora", o.Codigo) + Tag("nomeOperadora", o.Nome) + Tag("ultimaAtualizacaoOperadora", Data(o.Atualizacao)));
                s.Append("<estadosAtuantes>" + Tag("qtdEstadosOperadora", o.Estados.Count));
                foreach (var uf in o.Estados) s.Append(Tag("estadoOperadora", uf));
                s.Append("</estadosAtuantes><produtos>" + Tag("qtdProdutos", o.Produtos.Count));
                foreach (var p in o.Produtos)
                    s.Append("<produto>" + Tag("codigoProduto", p.Codigo) + Tag("nomeProduto", p.Nome) + Tag("precocompraProduto", p.PrecoCompra.ToString("0.00", Br))
                        + Tag("precovendaProduto", p.PrecoVenda.ToString("0.00", Br)) + Tag("validadeProduto", p.Validade) + Tag("modeloRecarga", p.Modelo)
                        + Tag("valorMinimoProduto", p.Minimo.ToString("0.00", Br)) + Tag("valorMaximoProduto", p.Maximo.ToString("0.00", Br))
                        + Tag("valorIncrementoProduto", p.Incremento.ToString("0.00", Br)) + Tag("ultima_atualizacaoProduto", Data(p.Atualizacao))
                        + Tag("precoVariavelProduto", p.PrecoVariavel ? 1 : 0) + "<estadosProdutoPin />" + "</produto>");
                s.Append("</produtos></operadora>");
            }
            return s.Append("</operadoras></cellcard>").ToString();
        }

        /// <summary>An online top-up (2: product, purchase, amount, area code and phone) or a PIN sale (3: product, purchase); kept pending.</summary>
        string Recarga(Dictionary<string, string> f, int transacao)
        {
            string compra = Campo(f, "compra"), codigo = Campo(f, "produto");
            var op = Operadoras.FirstOrDefault(o => o.Produtos.Any(p => p.Codigo == codigo));
            var prod = op == null ? null : op.Produtos.First(p => p.Codigo == codigo);
            if (prod == null) return Erro("Produto inexistente");
            if (prod.Modelo != "AMBOS" && prod.Modelo != (transacao == 2 ? "ONLINE" : "PIN")) return Erro("Produto nao disponivel para esta recarga");
            if (compra == "" || Vendas.Any(v => v.Compra == compra && !v.Cancelada)) return Erro("Compra invalida ou ja registrada");
            var venda = new Venda { Transacao = transacao, Compra = compra, Produto = codigo, Operadora = op.Codigo, Data = DateTime.Now, CodOnline = Vendas.Count + 1, Nsu = ++ultimoNsu };
            if (transacao == 2)
            {
                decimal valor;
                venda.Ddd = Campo(f, "ddd"); venda.Fone = Campo(f, "fone");
                if (!decimal.TryParse(Campo(f, "valor"), NumberStyles.Number, Inv, out valor)) return Erro("Valor invalido");
                if (prod.PrecoVariavel ? valor < prod.Minimo || valor > prod.Maximo : valor != prod.PrecoVenda) return Erro("Valor fora da faixa do produto");
                if (venda.Ddd.Length != 2 || venda.Fone.Length < 8 || !(venda.Ddd + venda.Fone).All(char.IsDigit)) return Erro("Telefone invalido");
                venda.Valor = valor;
            }
            else
            {
                venda.Valor = prod.PrecoVenda;
                // The PIN is 16 random digits made here rather than a code a carrier issued, so it
                // redeems nowhere.
                venda.Pin = string.Concat(Enumerable.Range(0, 16).Select(i => sorteio.Next(10)));
                venda.Lote = DateTime.Today.ToString("yyyyMMdd", Inv);
                venda.Serie = venda.Nsu.ToString("000000", Inv);
                venda.Vencimento = DateTime.Today.AddDays(prod.Validade);
            }
            // This only records the sale in Vendas. No carrier is contacted and no line is
            // credited, where the real provider performs the top-up, yet the answer still reports
            // it done.
            Vendas.Add(venda);
            var s = new StringBuilder("<cellcard>" + Tag("versao", Versao) + Tag("codigoTransacao", transacao) + Tag("reenvio", 0) + Tag("codigo", compra)
                + Tag("cod_online", venda.CodOnline) + Tag("produto", codigo) + Tag("preco", prod.PrecoVenda.ToString("0.00", Inv))
                + Tag("face", (long)(venda.Valor * 100)) + Tag("pago", 0));
            if (transacao == 2) s.Append(Tag("ddd", venda.Ddd) + Tag("fone", venda.Fone));
            else s.Append(Tag("pin", venda.Pin) + Tag("lote", venda.Lote) + Tag("serie", venda.Serie) + Tag("vencimento", Data(venda.Vencimento)));
            return s.Append(Tag("mensagem", "Recarga efetuada") + Tag("nsu", venda.Nsu) + Tag("dataRV", Data(venda.Data)) + "</cellcard>").ToString();
        }

        /// <summary>The till's answer to a top-up: cod_retorno 0 confirms it, 1 cancels it.</summary>
        string Confirmacao(Dictionary<string, string> f)
        {
            string compra = Campo(f, "compra"), retorno = Campo(f, "cod_retorno");
            var venda = Vendas.LastOrDefault(v => v.Compra == compra && !v.Confirmada && !v.Cancelada);
            if (venda == null) return Erro("Compra nao encontrada ou ja finalizada");
            if (retorno != "0" && retorno != "1") return Erro("Codigo de retorno invalido");
            venda.Confirmada = retorno == "0";
            venda.Cancelada = retorno == "1";
            return "<cellcard>" + Tag("versao", Versao) + Tag("codigoTransacao", 4) + Tag("codigo", compra) + Tag("cod_online", venda.CodOnline) + Tag("cod_retorno", retorno) + "</cellcard>";
        }

        /// <summary>The top-ups of the day asked (dataConsulta yyyyMMdd) neither confirmed nor cancelled.</summary>
        string Pendentes(Dictionary<string, string> f)
        {
            DateTime dia;
            if (!DateTime.TryParseExact(Campo(f, "dataConsulta"), "yyyyMMdd", Inv, DateTimeStyles.None, out dia)) return Erro("Data de consulta invalida");
            var s = new StringBuilder("<cellcard>" + Tag("versao", Versao) + Tag("codigoTransacao", 5) + "<pendentes>");
            foreach (var v in Vendas.Where(v => v.Data.Date == dia && !v.Confirmada && !v.Cancelada))
                s.Append("<pendente>" + Tag("cod_online", v.CodOnline) + Tag("compra", v.Compra) + Tag("data", Data(v.Data)) + Tag("face", (long)(v.Valor * 10000))
                    + Tag("valor", (long)(v.Valor * 10000)) + Tag("nsu", v.Nsu) + Tag("ddd", v.Ddd) + Tag("fone", v.Fone) + Tag("operadora", v.Operadora) + Tag("loja", loja) + "</pendente>");
            return s.Append("</pendentes></cellcard>").ToString();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
