using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.CRUD.BSNFEKCMS;
using DRABERIX.NFe40.Classes.Enumerados;
using SefazNFe;
using NewConnection = Draberix.Framework.Data.DatabaseConnection;

namespace Enterprise.Tests.NFe
{
    /// <summary>
    /// What the NF-e library finds on a server: the config database and the company's NF-e database on the SQL Server
    /// stand-in, the app settings, the per-state web service file pointing at the state services stand-in on
    /// 127.0.0.1, the schema/template files, and a self-signed company certificate (PFX, also in Mono's store).
    /// </summary>
    [Xunit.CollectionDefinition("NFe")]
    public class NFeColecao : Xunit.ICollectionFixture<NFeAmbiente> { }

    public sealed class NFeAmbiente : IDisposable
    {
        public static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);
        public const string Autenticacao = "AUT-EMPRESA-1";
        public const string Cnpj = "11222333000181";
        public const string SenhaPfx = "senha123";

        public string Pasta { get; } = Path.Combine(Path.GetTempPath(), "nfe" + Run);
        public string BancoConfig { get; } = "nfekcms" + Run;
        public string BancoNFe { get; } = "nfe" + Run;
        public string Pfx { get; }
        public X509Certificate2 Certificado { get; }
        public SefazServer Sefaz { get; }

        public NFeAmbiente()
        {
            Directory.CreateDirectory(Pasta);
            string repo = Path.GetDirectoryName(typeof(NFeAmbiente).Assembly.Location);
            while (!Directory.Exists(Path.Combine(repo, "116_DRABERIXNFe40"))) repo = Path.GetDirectoryName(repo);
            string schemas = Path.Combine(repo, "116_DRABERIXNFe40", "Schemas");

            // Certificate: RSA 2048, self-signed, exported as PFX with a password, installed in the user's store.
            // Mono's machine store gives back no private key for about one key in 25 (the signing code then finds
            // a certificate it can't sign with); such a key is taken out and a new one made.
            Pfx = Path.Combine(Pasta, "empresa.pfx");
            do
            {
                if (chaveLoja != null) new RSACryptoServiceProvider(chaveLoja) { PersistKeyInCsp = false }.Clear();
                Shell("openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj \"/CN=EMPRESA TESTE LTDA:" + Cnpj + "\" -addext keyUsage=digitalSignature -keyout " + Pasta + "/k.pem -out " + Pasta + "/c.pem");
                Shell("openssl pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey " + Pasta + "/k.pem -in " + Pasta + "/c.pem -passout pass:" + SenhaPfx + " -out " + Pfx);
                Certificado = new X509Certificate2(Pfx, SenhaPfx, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                foreach (var local in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
                {
                    var store = new X509Store(StoreName.TrustedPeople, local);
                    store.Open(OpenFlags.ReadWrite);
                    store.RemoveRange(store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, Certificado.Subject, false));   // left by an aborted run
                    store.Add(Certificado);
                    store.Close();
                }
                // Mono's machine store keeps the private key apart, in the key container named after the hash of the
                // certificate's to-be-signed part (by its signature hash, SHA-256 here).
                byte[] der = Certificado.RawData;
                int tam, ini = CabecalhoDer(der, 0, out tam), cab = CabecalhoDer(der, ini, out tam);
                chaveLoja = new CspParameters { KeyContainerName = BitConverter.ToString(System.Security.Cryptography.SHA256.Create().ComputeHash(der, ini, cab + tam)).Replace("-", ""), Flags = CspProviderFlags.UseMachineKeyStore };
                var chave = new RSACryptoServiceProvider(chaveLoja);
                chave.ImportParameters(((RSA)Certificado.PrivateKey).ExportParameters(true));
                chave.PersistKeyInCsp = true;   // saves the key held now (set before the import it saves a new one)
            }
            while (!ChaveNaLoja());

            // State web services stand-in.
            int porta = PortaLivre();
            Sefaz = new SefazServer(porta);
            Sefaz.Start();
            var ws = new WebServicesNFe { PathCfg = Path.Combine(Pasta, "WebServicesNFe.xml") };
            foreach (var amb in new[] { TipoAmbiente.homologacao, TipoAmbiente.producao })
            {
                var e = new WebServiceEstado { Ambiente = amb, Sigla = "SP", Estado = "SAO PAULO" };
                string url = Sefaz.Prefix + "ws/";
                e.WebServices.Recepcao = url + "NFeAutorizacao4.asmx";
                e.WebServices.RetornoRecepcao = url + "NFeRetAutorizacao4.asmx";
                e.WebServices.Inutilizacao = url + "NFeInutilizacao4.asmx";
                e.WebServices.Consulta = url + "NFeConsultaProtocolo4.asmx";
                e.WebServices.StatusServico = url + "NFeStatusServico4.asmx";
                e.WebServices.ConsultaCadastro = url + "CadConsultaCadastro4.asmx";
                e.WebServices.RecepcaoEvento = url + "NFeRecepcaoEvento4.asmx";
                ws.Estados.Add(e);
            }
            ws.Save();

            // Which schema and template each message uses.
            var arqs = new ArquivosNFE { PathCfg = Path.Combine(Pasta, "ArquivosNFe.xml") };
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.StatusServico, ArquivoXSD = "consStatServ_v4.00.xsd", ArquivoTemplate = "consStatServ.xml" });
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.RecepcaoEventoCancelamento, ArquivoXSD = "envEventoCancNFe_v1.00.xsd", ArquivoTemplate = "envEventoCancNFe.xml" });
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.RecepcaoEventoCCe, ArquivoXSD = "envCCe_v1.00.xsd", ArquivoTemplate = "envCCe.xml" });
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.Consulta, ArquivoXSD = "consSitNFe_v4.00.xsd", ArquivoTemplate = "consSitNFe.xml" });
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.RetRecepcao, ArquivoXSD = "consReciNFe_v4.00.xsd", ArquivoTemplate = "consReciNFe.xml" });
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.Inutilizacao, ArquivoXSD = "inutNFe_v4.00.xsd", ArquivoTemplate = "inutNFe.xml" });
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.Recepcao, ArquivoXSD = "nfe_v4.00.xsd", ArquivoTemplate = "nfe.xml" });
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.EnviNFe, ArquivoXSD = "enviNFe_v4.00.xsd", ArquivoTemplate = "enviNFe.xml" });
            arqs.Save();

            // Databases.
            string sql = File.ReadAllText(Path.Combine(schemas, "nfe.sql"));
            var cfg = new NewConnection("SqlServer", "127.0.0.1", BancoConfig, "sa", "sa");
            var nfe = new NewConnection("SqlServer", "127.0.0.1", BancoNFe, "sa", "sa");
            foreach (string cmd in sql.Split(';').Select(s => string.Join("\n", s.Split('\n').Where(l => !l.TrimStart().StartsWith("--")))).Where(s => s.Trim().Length > 0))
            {
                string t = cmd.Trim();
                bool doConfig = new[] { "CDESTADOS", "CDMUNICIPIOS", "CDEMPRESAS", "PARAM" }.Any(x => t.StartsWith("CREATE TABLE " + x + " "));
                if (doConfig || t.StartsWith("CREATE TABLE LOG_DB ")) cfg.ExecuteNonQuery(t);
                if (!doConfig) nfe.ExecuteNonQuery(t);
            }
            cfg.ExecuteNonQuery("INSERT INTO CDESTADOS (IDESTADO, SIGLA, NOME, CODIBGE) VALUES (35, 'SP', 'SAO PAULO', '35')");
            cfg.ExecuteNonQuery("INSERT INTO CDMUNICIPIOS (IDMUNICIPIO, IDESTADO, MUNICIPIO, CODIBGE) VALUES (3550308, 35, 'SAO PAULO', '3550308')");
            cfg.ExecuteNonQuery("INSERT INTO CDEMPRESAS (IDEMPRESA, AUTENTICACAO, CNPJ, RAZAOSOCIAL, FANTASIA, IE, ENDERECO, NUMERO, NRCASA, BAIRRO, CEP, EMAIL, IDMUNICIPIO, MUNICIPIO, DBNAME, AMBIENTE, REGIME_TRIBUTACAO, CAMINHO_CERTIFICADO, SENHA_CERTIFICADO) VALUES "
                + "(1, '" + Autenticacao + "', '" + Cnpj + "', 'EMPRESA TESTE LTDA', 'EMPRESA TESTE', '111111111111', 'RUA A', '10', '10', 'CENTRO', '01001000', 'empresa@127.0.0.1', 3550308, 'SAO PAULO', '" + BancoNFe + "', 'H', 3, '" + Pfx + "', '" + SenhaPfx + "')");

            // App settings read by WebConfigDb and getConfigXml.
            Configurar(new NameValueCollection
            {
                { "DbTypeCfg", "SqlServer" }, { "ServerCfg", "127.0.0.1" }, { "DatabaseCfg", BancoConfig }, { "UserCfg", "sa" }, { "PasswordCfg", "sa" },
                { "DbTypeNfe", "SqlServer" }, { "ServerNfe", "127.0.0.1" }, { "UserNfe", "sa" }, { "PasswordNfe", "sa" }, { "ConsultaServico", "S" },
                { "pathTemplates", schemas }, { "pathXSD", schemas }, { "pathConfigArquivosNFe", arqs.PathCfg }, { "pathConfigWS", ws.PathCfg },
                { "arquivosNFe", Pasta + "/" }, { "pathReports", Pasta }, { "arquivosLogo", Pasta }
            });
        }

        /// <summary>
        /// Gives this process the appSettings a web.config would hold: a copy of its config file with the keys added
        /// becomes the AppDomain's config file (Mono reads appSettings only from the file, so the config system is
        /// started afresh). Dispose puts the original back.
        /// </summary>
        void Configurar(NameValueCollection valores)
        {
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
            configOriginal = setup.ConfigurationFile;
            var doc = new System.Xml.XmlDocument();
            if (configOriginal != null && File.Exists(configOriginal)) doc.Load(configOriginal);
            else doc.LoadXml("<?xml version=\"1.0\"?><configuration />");
            var app = doc.DocumentElement.SelectSingleNode("appSettings") ?? doc.DocumentElement.AppendChild(doc.CreateElement("appSettings"));
            foreach (string k in valores)
            {
                var add = doc.CreateElement("add");
                add.SetAttribute("key", k);
                add.SetAttribute("value", valores[k]);
                app.AppendChild(add);
            }
            // The SOAP clients load System.Web, whose configuration manager takes over the config system when it
            // starts; it is started first so the config set below is the one that stays.
            new DRABERIX.NFe40.wsStatusServico.NFeStatusServico4().Dispose();
            string copia = Path.Combine(Pasta, "app.config");
            doc.Save(copia);
            UsarConfig(setup, copia);
        }

        string configOriginal;
        readonly CspParameters chaveLoja;

        bool ChaveNaLoja()
        {
            var store = new X509Store(StoreName.TrustedPeople, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            bool achou = store.Certificates.Find(X509FindType.FindByThumbprint, Certificado.Thumbprint, false).Cast<X509Certificate2>().Any(c => c.HasPrivateKey);
            store.Close();
            return achou;
        }

        static int CabecalhoDer(byte[] d, int i, out int tam)
        {
            int n = d[i + 1];
            tam = n < 0x80 ? n : 0;
            for (int k = 0; n >= 0x80 && k < (n & 0x7f); k++) tam = tam * 256 + d[i + 2 + k];
            return n < 0x80 ? 2 : 2 + (n & 0x7f);
        }

        static void UsarConfig(AppDomainSetup setup, string arquivo)
        {
            setup.ConfigurationFile = arquivo;
            var t = typeof(ConfigurationManager);
            var sistema = t.Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            var campo = t.GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            if (sistema != null && campo != null)
                campo.SetValue(null, Activator.CreateInstance(sistema, true));
            else
                ConfigurationManager.RefreshSection("appSettings");
        }

        static int PortaLivre()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        static void Shell(string cmd)
        {
            var p = Process.Start(new ProcessStartInfo("/bin/bash", "-c \"" + cmd.Replace("\"", "\\\"") + "\"") { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            p.StandardOutput.ReadToEnd();
            string err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) throw new InvalidOperationException(cmd + ": " + err);
        }

        /// <summary>A note signed with the company certificate (the library's own signing), inside enviNFe.</summary>
        public string NotaAssinada(string chave, string mod, string versao, out string digest)
        {
            string nfe = "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe" + chave + "\" versao=\"" + versao + "\"><ide><cUF>" + chave.Substring(0, 2) + "</cUF><cNF>" + chave.Substring(35, 8) + "</cNF><natOp>VENDA</natOp><mod>" + mod
                + "</mod><serie>" + int.Parse(chave.Substring(22, 3)) + "</serie><nNF>" + int.Parse(chave.Substring(25, 9)) + "</nNF><dhEmi>20" + chave.Substring(2, 2) + "-" + chave.Substring(4, 2) + "-13T10:15:00-03:00</dhEmi><tpEmis>" + chave[34]
                + "</tpEmis><cDV>" + chave[43] + "</cDV><tpAmb>2</tpAmb></ide><emit><CNPJ>" + Cnpj + "</CNPJ><xNome>EMPRESA TESTE LTDA</xNome></emit><det nItem=\"1\"><prod><cProd>101</cProd><xProd>REFRIGERANTE</xProd><vProd>13.00</vProd></prod></det>"
                + "<total><ICMSTot><vNF>13.00</vNF></ICMSTot></total><transp><modFrete>9</modFrete></transp><pag><detPag><tPag>01</tPag><vPag>13.00</vPag></detPag></pag></infNFe></NFe>";
            if (DRABERIX.NFe40.Classes.clsAssinaturaDigital.Assinatura.AssinaXml(nfe, "infNFe", Certificado) != 0)
                throw new InvalidOperationException(DRABERIX.NFe40.Classes.clsAssinaturaDigital.Assinatura.mensagemResultado);
            string assinada = DRABERIX.NFe40.Classes.clsAssinaturaDigital.Assinatura.XMLStringAssinado;
            int i = assinada.IndexOf("<DigestValue>") + 13;
            digest = assinada.Substring(i, assinada.IndexOf("</DigestValue>") - i);
            return "<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + versao + "\"><idLote>57</idLote><indSinc>1</indSinc>" + assinada + "</enviNFe>";
        }

        /// <summary>Has the state authorize a note (sent as the PDV would have sent it) and returns the protocol, or the receipt of the lot when sent asynchronously.</summary>
        public string Autorizar(string chave, bool assincrono = false)
        {
            string digest;
            string env = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><nfeDadosMsg xmlns=\"http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4\">"
                + NotaAssinada(chave, chave.Substring(20, 2), "4.00", out digest).Replace("<indSinc>1</indSinc>", assincrono ? "<indSinc>0</indSinc>" : "<indSinc>1</indSinc>") + "</nfeDadosMsg></soap:Body></soap:Envelope>";
            var ret = new System.Xml.XmlDocument();
            ret.LoadXml(Sefaz.Responder(env, "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4/nfeAutorizacaoLote"));
            return ret.GetElementsByTagName(assincrono ? "nRec" : "nProt")[0].InnerText;
        }

        public NewConnection ConexaoNFe() => new NewConnection("SqlServer", "127.0.0.1", BancoNFe, "sa", "sa");

        public void Dispose()
        {
            Sefaz.Dispose();
            new RSACryptoServiceProvider(chaveLoja) { PersistKeyInCsp = false }.Clear();
            foreach (var local in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                var store = new X509Store(StoreName.TrustedPeople, local);
                store.Open(OpenFlags.ReadWrite);
                store.Remove(Certificado);
                store.Close();
            }
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
            UsarConfig(setup, configOriginal);
        }
    }
}
