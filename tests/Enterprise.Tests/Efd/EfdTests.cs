using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Forms;
using Draberix.Solus.EFD.PisCofins;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using Xunit;

namespace Enterprise.Tests.Efd
{
    /// <summary>
    /// 132's EFD-Contribuições generator on a fresh DBSOLUS (database/dbsolus.sql) in the SQL Server stand-in,
    /// run as GeradorSped's last step runs it (PisCofins.GerarArquivoDigital with the step items), in pt-BR as the ERP runs.
    /// </summary>
    [Collection("Efd.Globals")]
    public class EfdTests
    {
        internal const string Dados = @"
UPDATE EMPRESA SET RAZAOSOCIAL = 'MERCADO EXEMPLO LTDA', CNPJ = '11.222.333/0001-81', ESTADO = 'SP', CODIBGE_MUNICIPIO = '3550308', REGIME_TRIBUTACAO = 3, REGIME_INCIDENCIA = 'LRNC', IE = '110042490114' WHERE CODLOJA = '1';
INSERT INTO CDCFOP (CODCFOP, NATUREZA, TIPOES, TIPOOPERACAO) VALUES ('5102', 'VENDA', 'S', 'D');
INSERT INTO FIS_CST_PIS (id_fis_cst_pis, cod_cst_pis, descricao, tipoes, tipooperacao) VALUES (1, '01', 'TRIBUTAVEL', 'S', 'D');
INSERT INTO FIS_CST_COFINS (id_fis_cst_cofins, cod_cst_cofins, descricao, tipoes, tipooperacao) VALUES (1, '01', 'TRIBUTAVEL', 'S', 'D');
INSERT INTO fis_doc_icms (id_fis_doc_icms, cod_doc_icms, descricao, modelo) VALUES (55, '55', 'NF-E', '55');
INSERT INTO CDFORMULARIOS (CODFORM, MODELO, SERIE, id_fis_doc_icms) VALUES (1, '55', '1', 55);
INSERT INTO CDUNIDADES (UNIDADE, DESCRICAO) VALUES ('UN', 'UNIDADE');
INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, UNIDADE, CODTIPOPRODUTO, CODCSTPIS, CODCSTCOFINS, PERCPIS, PERCCOFINS, INATIVO) VALUES (10, '7890000000010', 'ARROZ 5KG', 'UN', 0, 1, 1, 1.65, 7.6, 'N');
INSERT INTO CDCLIENTES (CODCLI, RAZAOSOCIAL, FANTASIA, CNPJ, TIPOJURFIS) VALUES (5, 'CLIENTE EXEMPLO SA', 'CLIENTE', '33.000.167/0001-01', 'J');
INSERT INTO NFFAT (IDNFFAT, CODNOTA, CODFORM, SERIE, TIPOES, DTEMISSAO, DTSAIDA, CODCLI, NOMECLI, CODCFOP, STATUS, CODSTATUSNFE, CODFINALIDADENFE, CHAVEACESSO, TOTVLRNOTA, TOTVLRMERCADORIAS, TOTVLRDESC, TOTVLRPIS, TOTVLRCOFINS, GEROUNFE) VALUES (1, 123, 1, '1', 'S', '2024-01-10', '2024-01-10', 5, 'CLIENTE EXEMPLO SA', '5102', 'OK', 1, 1, '35240111222333000181550010000001231000001230', 100, 100, 0, 1.65, 7.6, 'S');
INSERT INTO NFFATITEM (IDNFFATITEM, IDNFFAT, CODBARRA, DESCRICAO, UNIDADE, QTDE, PRECOVEND, VLRTOTAL, CODCFOP, CODPROD, CSTPIS, CSTCOFINS, BASEPIS, BASECOFINS, PERCPIS, PERCCOFINS, VLRPIS, VLRCOFINS) VALUES (1, 1, '7890000000010', 'ARROZ 5KG', 'UN', 4, 25, 100, '5102', 10, 1, 1, 100, 100, 1.65, 7.6, 1.65, 7.6);
";

        static readonly string[] Etapas =
        {
            "Escriturando Bloco 0", "Escriturando Bloco A", "Escriturando Bloco C", "Escriturando Bloco D", "Escriturando Bloco F",
            "Escriturando Bloco M", "Escriturando Bloco 1", "Escriturando Bloco 9", "Finalizando Escrituração", "Gerando Arquivo TXT"
        };

        static string Schema()
        {
            var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(EfdTests).Assembly.Location));
            while (!File.Exists(Path.Combine(dir.FullName, "database", "dbsolus.sql"))) dir = dir.Parent;
            return File.ReadAllText(Path.Combine(dir.FullName, "database", "dbsolus.sql"));
        }

        /// <summary>A fresh DBSOLUS with the given rows, handed to the generator as GeradorSped hands it (Globals, period of January 2024).</summary>
        internal static DatabaseConnection NovaBase(string dados)
        {
            string name = "efd_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // Query errors are logged, as when the EFD program starts (115's NF-e calls, run earlier in this host, make them throw).
            Draberix.Database.DataBaseLog.ShowErros = false;
            SqlConnection.ClearAllPools();
            using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + name + ";User ID=sa;Password=sa;Pooling=false;"))
            {
                c.Open();
                new SqlCommand(Schema(), c).ExecuteNonQuery();
                new SqlCommand(dados, c).ExecuteNonQuery();
            }
            var db = new DatabaseConnection("SQLSERVER", name, "127.0.0.1", "sa", "sa");
            Assert.Equal(enmDatabaseStatus.Connected, db.Status);
            Globals.db = db;
            Globals.dbu = new dbUtils(db);
            Globals.par = new Draberix.Solus.Param.Parametros(db);
            Globals.CodLoJa = 1;
            Globals.DtInicial = new DateTime(2024, 1, 1);
            Globals.DtFinal = new DateTime(2024, 1, 31);
            Globals.DBSOLUSQueries.Refresh();
            LimpaCst();
            return db;
        }

        /// <summary>The CST rules keep their tables in statics: a fresh base reads its own, and no test leaves its rows behind.</summary>
        internal static void LimpaCst()
        {
            foreach (var f in new[] { "_DataSourcePIS", "_DataSourceCOFINS" })
                typeof(CST).GetField(f, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>Runs the generation on a form's thread, closing the generator's closing message as the user would.</summary>
        /// <summary>The messages the last generation showed (each closed as the user would).</summary>
        internal static readonly List<string> Mensagens = new List<string>();

        internal static List<ucItemList> Gerar(DatabaseConnection db, out Exception erro)
        {
            Mensagens.Clear();
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var itens = Etapas.Select(e => new ucItemList(6, e, DockStyle.Top, "", null, true)).ToList();
            Exception falha = null;
            using (var form = new Form())
            {
                form.Shown += delegate
                {
                    var fecha = new System.Windows.Forms.Timer { Interval = 200 };
                    fecha.Tick += delegate
                    {
                        foreach (Form f in Application.OpenForms)
                            if (f != form && f.Visible && f.GetType().Name.Contains("MessageBox"))
                            {
                                var texto = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                                Mensagens.Add(texto != null ? (string)texto.GetValue(f) : f.Text);
                                f.Close();
                                return;
                            }
                    };
                    fecha.Start();
                    var efd = new Draberix.Solus.EFD.PisCofins.Services.PisCofins(db);
                    efd.OutInstaceForm = form;
                    try { efd.GerarArquivoDigital(itens, n => { }); }
                    catch (Exception ex) { falha = ex; }
                    fecha.Stop();
                    form.Close();
                };
                Application.Run(form);
            }
            erro = falha;
            return itens;
        }

        internal static string Arquivo()
        {
            return Path.Combine(Application.StartupPath, "Arquivos", "EFD", "ESCRITURACAO_EFD_PIS_COFINS_240101_240131_11222333000181.txt");
        }

        // Job: the EFD-Contribuições file of a period with a company, a product, a customer and an issued note.
        [Fact]
        public void GeraArquivoComBlocos0C9()
        {
            if (File.Exists(Arquivo())) File.Delete(Arquivo());
            Exception erro;
            Gerar(NovaBase(Dados), out erro);
            Assert.Null(erro);

            string[] linhas = File.ReadAllLines(Arquivo());
            Assert.Equal("|0000|006|0|||01012024|31012024|MERCADO EXEMPLO LTDA|11222333000181|SP|3550308||00|0|", linhas[0]);
            Assert.Contains("|0150|1|CLIENTE EXEMPLO SA|0|||||||0|||", linhas);
            string c100 = linhas.Single(l => l.StartsWith("|C100|"));
            Assert.StartsWith("|C100|1|0|1|55|00|1|123|35240111222333000181550010000001231000001230|10012024|10012024|100,00|", c100);
            Assert.StartsWith("|C170|1|10|ARROZ 5KG|4,00|UN|100,00|", linhas.Single(l => l.StartsWith("|C170|")));

            // Closing records count what the file holds.
            int blocoC = linhas.Count(l => l.StartsWith("|C"));
            Assert.Equal("|C990|" + blocoC + "|", linhas.Single(l => l.StartsWith("|C990|")));
            Assert.Contains("|9900|C100|1|", linhas);
            Assert.Equal("|9999|" + linhas.Length + "|", linhas.Last());
        }

        internal const string Entrada = @"
INSERT INTO CDCFOP (CODCFOP, NATUREZA, TIPOES, TIPOOPERACAO) VALUES ('1102', 'COMPRA', 'E', 'C');
INSERT INTO FIS_CST_PIS (id_fis_cst_pis, cod_cst_pis, descricao, tipoes, tipooperacao) VALUES (50, '50', 'CREDITO', 'E', 'C');
INSERT INTO FIS_CST_COFINS (id_fis_cst_cofins, cod_cst_cofins, descricao, tipoes, tipooperacao) VALUES (50, '50', 'CREDITO', 'E', 'C');
INSERT INTO CDFORNECEDOR (CODFORN, TIPOJURFIS, RAZAOSOCIAL, CNPJ, ESTADO, CODIBGE_MUNICIPIO, CODPAIS, INATIVO) VALUES (7, 'J', 'DISTRIBUIDORA EXEMPLO', '33.000.167/0001-01', 'SP', '3550308', 1058, 'N');
INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, UNIDADE, CODTIPOPRODUTO, CODCSTPIS, CODCSTCOFINS, PERCPIS, PERCCOFINS, INATIVO) VALUES (20, '7890000000020', 'FEIJAO 1KG', 'UN', 0, 50, 50, 1.65, 7.6, 'N');
INSERT INTO NFENTRADA (IDENF, CODNOTA, CODFORN, CODLOJA, CODCFOP, DTEMISSAO, DTENTRADA, TOTNOTA, VLRDESC, VLRFRETE, VLRSEGURO, VLRDESPACES, SERIE, STATUS_NF, CODFORM, CHAVEACESSO, id_fis_doc_icms, bloco_efd_pis_cofins, TOTPISCRED, TOTCOFINSCRED) VALUES (1, 456, 7, 1, '1102', '2024-01-05', '2024-01-06', 60, 0, 0, 0, 0, '1', 'OK', 1, '35240133000167000101550010000004561000004560', 55, 'C', 0.99, 4.56);
INSERT INTO NFENTRADAITEM (IDENFITENS, IDENF, CODBARRA, DESCRNF, QTDE, PRECOVENDA, QTDETOTAL, UNIDADE, VLRTOTAL, CODPROD, CODTIPOPRODUTO, CFOP_ENTRADA, CSTPIS, CSTCOFINS, BASEPISCRED, VLRPISCRED, PERCPISCRED, BASECOFINSCRED, VLRCOFINSCRED, PERCCOFINSCRED, BASEPIS, BASECOFINS) VALUES (1, 1, '7890000000020', 'FEIJAO 1KG', 6, 10, 6, 'UN', 60, 20, 0, 1102, 50, 50, 60, 0.99, 1.65, 60, 4.56, 7.6, 60, 60);
";

        // Job: an entry note giving credit stands in C100/C170 as an entry from its supplier (0150), with its PIS/COFINS
        // credit, and every product the period moves has its 0200 row.
        [Fact]
        public void NotaDeEntradaGeraCredito()
        {
            if (File.Exists(Arquivo())) File.Delete(Arquivo());
            var db = NovaBase(Dados + Entrada);
            Exception erro;
            Gerar(db, out erro);
            Assert.Null(erro);

            string[] linhas = File.ReadAllLines(Arquivo());
            Assert.Contains("|0150|1|DISTRIBUIDORA EXEMPLO|0|||||||0|||", linhas);
            Assert.Contains("|0200|10|ARROZ 5KG|7890000000010||UN|99||||||", linhas);
            Assert.Contains("|0200|20|FEIJAO 1KG|7890000000020||UN|99||||||", linhas);
            string c100 = linhas.Single(l => l.StartsWith("|C100|0|"));
            Assert.StartsWith("|C100|0|1|1|55|00|1|456|35240133000167000101550010000004561000004560|05012024|06012024|60,00|", c100);
            Assert.EndsWith("|0,99|4,56|0|0|", c100);
            Assert.Contains("|C170|1|20|FEIJAO 1KG|6,00|UN|60,00|0|||1102||||||||||||||50|60,00|1,6500|||0,99|50|60,00|7,6000|||4,56||", linhas);
            Assert.Contains("|9900|0200|2|", linhas);
            Assert.Contains("|9900|C170|2|", linhas);
            LimpaCst();
        }

        // A sold item with PIS CST 01 and COFINS CST 49 at rate zero: C170 keeps the PIS base and gives no COFINS base.
        [Fact]
        public void BaseDeCofinsSegueOCstDeCofins()
        {
            if (File.Exists(Arquivo())) File.Delete(Arquivo());
            Exception erro;
            Gerar(NovaBase(Dados + @"
INSERT INTO FIS_CST_COFINS (id_fis_cst_cofins, cod_cst_cofins, descricao, tipoes, tipooperacao) VALUES (49, '49', 'OUTRAS', 'S', 'D');
UPDATE NFFATITEM SET CSTCOFINS = 49, PERCCOFINS = 0, VLRCOFINS = 0, BASEPIS_SEM_ICMS = 100, VLRPIS_SEM_ICMS = 1.65, BASECOFINS_SEM_ICMS = 100, VLRCOFINS_SEM_ICMS = 0;"), out erro);
            Assert.Null(erro);
            Assert.EndsWith("|5102||||||||||||||01|100,00|1,6500|||1,65|49|0|0|||0||", File.ReadAllLines(Arquivo()).Single(l => l.StartsWith("|C170|")));
            LimpaCst();
        }

        // A communication invoice (model 21, block D) with two credit items in one COFINS group: D505 carries their summed
        // COFINS base and credit.
        [Fact]
        public void NotaDeComunicacaoSomaOsItensNoD505()
        {
            if (File.Exists(Arquivo())) File.Delete(Arquivo());
            Exception erro;
            Gerar(NovaBase(Dados + Entrada + @"
INSERT INTO fis_doc_icms (id_fis_doc_icms, cod_doc_icms, descricao, modelo) VALUES (21, '21', 'NF COMUNICACAO', '21');
INSERT INTO NFENTRADA (IDENF, CODNOTA, CODFORN, CODLOJA, CODCFOP, DTEMISSAO, DTENTRADA, TOTNOTA, VLRDESC, SERIE, STATUS_NF, id_fis_doc_icms, bloco_efd_pis_cofins, TOTPISCRED, TOTCOFINSCRED) VALUES (2, 789, 7, 1, '1102', '2024-01-08', '2024-01-08', 100, 0, '1', 'OK', 21, 'D', 1.65, 7.6);
INSERT INTO NFENTRADAITEM (IDENFITENS, IDENF, QTDE, VLRTOTAL, CODPROD, CFOP_ENTRADA, CSTPIS, CSTCOFINS, BASEPISCRED, VLRPISCRED, PERCPISCRED, BASECOFINSCRED, VLRCOFINSCRED, PERCCOFINSCRED) VALUES (2, 2, 1, 60, 20, 1102, 50, 50, 60, 0.99, 1.65, 60, 4.56, 7.6);
INSERT INTO NFENTRADAITEM (IDENFITENS, IDENF, QTDE, VLRTOTAL, CODPROD, CFOP_ENTRADA, CSTPIS, CSTCOFINS, BASEPISCRED, VLRPISCRED, PERCPISCRED, BASECOFINSCRED, VLRCOFINSCRED, PERCCOFINSCRED) VALUES (3, 2, 1, 40, 20, 1102, 50, 50, 40, 0.66, 1.65, 40, 3.04, 7.6);"), out erro);
            Assert.Null(erro);
            Assert.Contains("|D505|50|100,00|00|100,00|7,6000|7,60||", File.ReadAllLines(Arquivo()));
            LimpaCst();
        }

        // A period without company data: block 0 stops the run (its step is marked failed) and no file is written.
        [Fact]
        public void SemEmpresaParaNoBloco0()
        {
            if (File.Exists(Arquivo())) File.Delete(Arquivo());
            Exception erro;
            Gerar(NovaBase("DELETE FROM EMPRESA;"), out erro);
            Assert.IsType<NullReferenceException>(erro);
            Assert.Empty(Directory.Exists(Path.GetDirectoryName(Arquivo())) ? Directory.GetFiles(Path.GetDirectoryName(Arquivo()), "*_240101_240131_*") : new string[0]);
        }

        // Job: "Preparando Dados" asks the key-sync web service (URL in PARAM_VENDAS; here a loopback stand-in answering
        // as 115's getChavesAcesso does) for the company's NF-e keys and writes the missing key of an authorised note.
        [Fact]
        public void PreparaDadosBuscaChaveNoServicoNFe()
        {
            const string chave = "35240111222333000181550010000001241000001241";
            var db = NovaBase(Dados + @"
INSERT INTO PARAM_VENDAS (GERA_NFE, URL_NFE_WEBSERVICE, COD_FORMNFE) VALUES ('S', 'http://127.0.0.1:18117/wsNFe/Service1.asmx', 1);
INSERT INTO NFFAT (IDNFFAT, CODNOTA, CODFORM, SERIE, TIPOES, DTEMISSAO, DTSAIDA, CODCLI, NOMECLI, CODCFOP, STATUS, CODSTATUSNFE, TOTVLRNOTA, TOTVLRPIS, TOTVLRCOFINS, GEROUNFE) VALUES (2, 124, 1, '1', 'S', '2024-01-11', '2024-01-11', 5, 'CLIENTE EXEMPLO SA', '5102', 'OK', 7, 10, 0, 0, 'S');");
            Globals.DBSOLUS = new Draberix.Solus.Entity.Contexts.DBSOLUSContext(db.BaseType, db.ServerName, db.Database, db.ConnectionParams[3], db.ConnectionParams[4]);
            Globals.par.Vendas.Open();

            string pedido = null;
            var servico = new System.Net.HttpListener();
            servico.Prefixes.Add("http://127.0.0.1:18117/wsNFe/");
            servico.Start();
            var atende = System.Threading.Tasks.Task.Run(() =>
            {
                var ctx = servico.GetContext();
                pedido = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                byte[] resposta = System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                    "<getChavesAcessoResponse xmlns=\"http://tempuri.org/\"><getChavesAcessoResult>true</getChavesAcessoResult><dados>" +
                    "<ralmefenDadosNFe><numero_nota>123</numero_nota><chave_acesso>35240111222333000181550010000001231000001230</chave_acesso></ralmefenDadosNFe>" +
                    "<ralmefenDadosNFe><numero_nota>124</numero_nota><chave_acesso>" + chave + "</chave_acesso></ralmefenDadosNFe>" +
                    "</dados></getChavesAcessoResponse></soap:Body></soap:Envelope>");
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(resposta, 0, resposta.Length);
                ctx.Response.Close();
            });
            string avisos;
            try
            {
                var etapa = new Draberix.Solus.EFD.PisCofins.UI.Controls.ucPopulaDados(Globals.DtInicial, Globals.DtFinal, new ucItemList(6, "Preparando Dados", DockStyle.Top, "", null, true), "");
                etapa.PopularDados();
                avisos = etapa.Avisos;
                atende.Wait(5000);
            }
            finally { servico.Close(); }
            Assert.Equal("", avisos);
            Assert.Contains("<autenticacao>" + Draberix.Security.Criptografy.Crypto("11222333000181") + "</autenticacao>", pedido);
            Assert.Equal(chave, db.SQL("SELECT CHAVEACESSO FROM NFFAT WHERE IDNFFAT = 2").ToString());
            LimpaCst();
        }

        // Job: the conference reports chosen at "Solicitando Dados" are compiled report assemblies (Reports\SQLSERVER\EFD_*.dll)
        // that the repository does not hold: the run writes the EFD file and names the missing reports.
        [Fact]
        public void RelatoriosAusentesSaoNomeados()
        {
            if (File.Exists(Arquivo())) File.Delete(Arquivo());
            Globals.GerarRelatorios = true;
            try
            {
                Exception erro;
                Gerar(NovaBase(Dados), out erro);
                Assert.Null(erro);
            }
            finally { Globals.GerarRelatorios = false; }
            Assert.True(File.Exists(Arquivo()));
            Assert.StartsWith("Não é possível gerar os relatórios por falta dos seguintes arquivos: \n\n - EFD_PIS_credito.dll\n", Mensagens[0]);
            Assert.EndsWith(" - EFD_Consolidacao_Operacoes_CST.dll", Mensagens[0]);
            Assert.StartsWith("Arquivo de escrituração gerado em:", Mensagens[1]);
            LimpaCst();
        }

        // CST rules the records and validations rest on: code, entry/exit kind, credit.
        [Fact]
        public void RegrasDeCst()
        {
            CST.SetDataSourcePIS(new List<fis_cst_pis>
            {
                new fis_cst_pis { id_fis_cst_pis = 1, cod_cst_pis = "01", tipoes = "S", tipooperacao = "D" },
                new fis_cst_pis { id_fis_cst_pis = 50, cod_cst_pis = "50", tipoes = "E", tipooperacao = "C" },
                new fis_cst_pis { id_fis_cst_pis = 99, cod_cst_pis = "99", tipoes = "", tipooperacao = "D" }
            }.AsQueryable());
            Assert.Equal("50", CST.GetCodCST(50, CSTTipoPisCofins.PIS));
            Assert.Equal("", CST.GetCodCST(7, CSTTipoPisCofins.PIS));
            Assert.Equal(CSTTipoES.OperacoesEntrada, CST.GetTipoES(50, CSTTipoPisCofins.PIS));
            Assert.Equal(CSTTipoES.OperacoesSaida, CST.GetTipoES(1, CSTTipoPisCofins.PIS));
            Assert.Equal(CSTTipoES.Ambos, CST.GetTipoES(99, CSTTipoPisCofins.PIS));
            Assert.Equal(CSTTipoES.Nenhum, CST.GetTipoES(5, CSTTipoPisCofins.PIS));
            Assert.True(CST.CSTGeraCredito(50, CSTTipoPisCofins.PIS));
            Assert.False(CST.CSTGeraCredito(1, CSTTipoPisCofins.PIS));
            LimpaCst();
        }
    }

    [CollectionDefinition("Efd.Globals")]
    public class EfdCollection { }
}
