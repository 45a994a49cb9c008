using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Draberix.Framework.IO;
using DRABERIX.NFe31;
using DRABERIX.NFe40.Classes.CRUD.BSNFEKCMS;
using DRABERIX.NFe40.Classes.Enumerados;
using Xunit;
using NewConnection = Draberix.Framework.Data.DatabaseConnection;
using Assinatura = DRABERIX.NFe40.Classes.clsAssinaturaDigital.Assinatura;

namespace Enterprise.Tests.NFe
{
    /// <summary>NFC-e 3.10 (162) jobs through its EnviaNFe: the PDV's supervisor database names the NFC-e folder and certificate.</summary>
    [Collection("NFe")]
    public class NFCe31Tests
    {
        readonly NFeAmbiente amb;
        readonly string conexao;
        readonly string pasta;

        public NFCe31Tests(NFeAmbiente amb)
        {
            this.amb = amb;
            pasta = Path.Combine(amb.Pasta, "nfce");
            string banco = "supervisor" + NFeAmbiente.Run;
            conexao = "Provider=SQLOLEDB;User Id=sa;Password=sa;Data Source=127.0.0.1;Persist Security Info=True;Initial Catalog=" + banco;
            if (Directory.Exists(pasta)) return;
            Directory.CreateDirectory(pasta);
            var db = new NewConnection("SqlServer", "127.0.0.1", banco, "sa", "sa");
            db.ExecuteNonQuery("CREATE TABLE IMP_PARAM_PDV (dir_arq_nfce VARCHAR(255), caminho_certificado_nfce VARCHAR(255), senha_certificado_nfce VARCHAR(60))");
            db.ExecuteNonQuery("INSERT INTO IMP_PARAM_PDV VALUES ('" + pasta + "', '" + amb.Pfx + "', '" + NFeAmbiente.SenhaPfx + "')");
            db.ExecuteNonQuery("CREATE TABLE IMP_CAD_EMPRESA (uf VARCHAR(2), cnpj VARCHAR(18))");
            db.ExecuteNonQuery("INSERT INTO IMP_CAD_EMPRESA VALUES ('SP', '11.222.333/0001-81')");
            string repo = Path.GetDirectoryName(typeof(NFeAmbiente).Assembly.Location);
            while (!Directory.Exists(Path.Combine(repo, "116_DRABERIXNFe40"))) repo = Path.GetDirectoryName(repo);
            Directory.CreateDirectory(Path.Combine(pasta, "XSD", "v3.1"));
            Directory.CreateDirectory(Path.Combine(pasta, "Template", "v3.1"));
            File.Copy(Path.Combine(repo, "116_DRABERIXNFe40", "Schemas", "envEventoCancNFe_v1.00.xsd"), Path.Combine(pasta, "XSD", "v3.1", "envEventoCancNFe_v1.00.xsd"));
            File.Copy(Path.Combine(repo, "116_DRABERIXNFe40", "Schemas", "envEventoCancNFe.xml"), Path.Combine(pasta, "Template", "v3.1", "envEventoCancNFe.xml"));
            foreach (var par in new[] { new[] { "nfe_v3.10.xsd", "nfe.xml" }, new[] { "enviNFe_v3.10.xsd", "enviNFe.xml" } })
            {
                File.Copy(Path.Combine(repo, "162_DRABERIXNFe31", "Schemas", par[0]), Path.Combine(pasta, "XSD", "v3.1", par[0]));
                File.Copy(Path.Combine(repo, "162_DRABERIXNFe31", "Schemas", par[1]), Path.Combine(pasta, "Template", "v3.1", par[1]));
            }
            var arqs = new ArquivosNFE { PathCfg = Path.Combine(pasta, "ArquivosNFE_3.1.xml") };
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.RecepcaoEventoCancelamento, ArquivoXSD = "envEventoCancNFe_v1.00.xsd", ArquivoTemplate = "envEventoCancNFe.xml" });
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.Recepcao, ArquivoXSD = "nfe_v3.10.xsd", ArquivoTemplate = "nfe.xml" });
            arqs.Arquivos.Add(new ArqvNFE { TipoArquivo = TipoArquivo.EnviNFe, ArquivoXSD = "enviNFe_v3.10.xsd", ArquivoTemplate = "enviNFe.xml" });
            arqs.Save();

            var ws = new WebServicesNFe();
            var e = new WebServiceEstado { Ambiente = TipoAmbiente.homologacao, Sigla = "SP", Estado = "SAO PAULO" };
            e.WebServices.Recepcao = amb.Sefaz.Prefix + "ws/NfeAutorizacao.asmx";
            e.WebServices.RetornoRecepcao = amb.Sefaz.Prefix + "ws/NfeRetAutorizacao.asmx";
            e.WebServices.Inutilizacao = amb.Sefaz.Prefix + "ws/NfeInutilizacao2.asmx";
            e.WebServices.StatusServico = amb.Sefaz.Prefix + "ws/NfeStatusServico2.asmx";
            e.WebServices.RecepcaoEvento = amb.Sefaz.Prefix + "ws/RecepcaoEvento.asmx";
            ws.Estados.Add(e);
            Assert.True(XmlFileHelper.TrySerialize(Path.Combine(pasta, "WebServiceEstadosNFE_3.1.xml"), ws));
            var consulta = new ArqWebServicesConsultaNFCe { Scripts = new List<Script> { new Script { Estado = "SP", Ambiente = 2, Url = amb.Sefaz.Prefix + "consulta", UrlQrCode = amb.Sefaz.Prefix + "qrcode" } } };
            Assert.True(XmlFileHelper.TrySerialize(Path.Combine(pasta, "WebServicesConsultaNFCe.xml"), consulta));
        }

        string NFCeAssinada(string chave, out string digest) => amb.NotaAssinada(chave, "65", "3.10", out digest);

        [Fact]
        public void OnlineSendBuildsSignsValidatesAndSendsTheNFCeWithItsQrCodeAndTakesTheProtocol()
        {
            string chave = new DRABERIX.NFe40.Classes.EnviaNFe().getChaveAcesso("35", "2612", NFeAmbiente.Cnpj, "65", "1", "60", "1", "00000060");
            var pct = NFe40Tests.Pacote(60);
            pct.Nota.CodModeloDocumentoFiscal = "65";
            pct.Nota.ChaveAcesso = chave;
            pct.Nota.Ambiente = 2;
            pct.Nota.IndicadorConsumidorFinal = 1;
            pct.Nota.IndicadorPresenca = 1;
            pct.Emitente = new DRABERIX.NFe40.Classes.CRUD.DADOS.Emitente { Cnpj = NFeAmbiente.Cnpj, RazaoSocial = "EMPRESA TESTE LTDA", Fantasia = "EMPRESA TESTE", IE = "111111111111", Crt = "3", Rua = "RUA A", Numero = "10", Complemento = "", Bairro = "CENTRO", Cidade = "SAO PAULO", UF = "SP", Cep = "01001000", CodIbge = "3550308", CodBacen = "1058", Pais = "BRASIL", Telefone = "1133334444" };
            pct.FormasPagto = new DRABERIX.NFe40.Classes.CRUD.DADOS.FormasPagto { FormaPgto = new List<DRABERIX.NFe40.Classes.CRUD.DADOS.FormaPgto> { new DRABERIX.NFe40.Classes.CRUD.DADOS.FormaPgto { CodFormapgto = "03", VlrFormapgto = 10m, CodBandeira = "01", CnpjCredenciadora = "01027058000191", NumeroAutorizacao = "123456" } } };
            string[] msg;
            DRABERIX.NFe40.Classes.RetornoInformacoes ret;

            bool ok = new EnviaNFe().RecepcaoNFCe(conexao, "1", "CSC0123456789", pct, out msg, out ret);

            Assert.True(ok, string.Join(" | ", msg) + " " + ret.XMLErro);
            Assert.Equal(chave, ret.ChaveAcesso);
            Assert.Equal(amb.Autorizar(chave), ret.ProtocoloAut);
            Assert.Contains("<tPag>03</tPag><vPag>10.00</vPag><card>", ret.XMLEnvio);
            Assert.Contains("<cAut>123456</cAut>", ret.XMLEnvio);
            Assert.Contains("</infNFe><infNFeSupl><qrCode><![CDATA[" + ret.QrCode + "]]></qrCode></infNFeSupl><Signature", ret.XMLEnvio);
        }

        [Fact]
        public void ContingencySendIsAuthorizedAndItsQrCodeStringCarriesTheCscHash()
        {
            string chave = "35261211222333000181650010000000579000000577";
            string digest;
            string xml = NFCeAssinada(chave, out digest);
            var envia = new EnviaNFe();
            string erro;
            DRABERIX.NFe40.Classes.RetornoInformacoes ret;

            Assert.True(envia.RecepcaoNFCeContingencia(xml, conexao, 2, "SP", out erro, out ret), erro);
            Assert.False(string.IsNullOrEmpty(ret.ProtocoloAut));
            Assert.Contains("nfeAutorizacaoLote:enviNFe", amb.Sefaz.Recebidos.ToArray());

            var pct = new DRABERIX.NFe40.Classes.PacoteEnvio
            {
                Nota = new DRABERIX.NFe40.Classes.CRUD.DADOS.Nota { ChaveAcesso = chave, Ambiente = 2, DataHoraEmissao = new DateTime(2026, 12, 13, 10, 15, 0) },
                Total = new DRABERIX.NFe40.Classes.CRUD.DADOS.Total { VlrTotal = 13m, VlrIcms = 1.62m },
                Emitente = new DRABERIX.NFe40.Classes.CRUD.DADOS.Emitente { UF = "SP" }
            };
            string qr = envia.RetornaStringQrCode(pct, "123.456.789-09", digest, "1", "CSC0123456789");

            Assert.StartsWith(amb.Sefaz.Prefix + "qrcode?chNFe=" + chave + "&nVersao=100&tpAmb=2&cDest=12345678909&dhEmi=", qr);
            string consultaQr = qr.Substring(qr.IndexOf('?') + 1, qr.IndexOf("&cHashQRCode=") - qr.IndexOf('?') - 1);
            Assert.EndsWith("&vNF=13.00&vICMS=1.62&digVal=" + BitConverter.ToString(Encoding.UTF8.GetBytes(digest)).Replace("-", "").ToLower() + "&cIdToken=000001", consultaQr);
            string hash = BitConverter.ToString(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(consultaQr + "CSC0123456789"))).Replace("-", "");
            Assert.EndsWith("&cHashQRCode=" + hash, qr);
            Assert.Equal(amb.Sefaz.Prefix + "consulta", envia.RetornaUrlConsultaNFCe(2, "SP"));
        }

        [Fact]
        public void CancellationOfAnAuthorizedNFCeIsSignedRegisteredAndTakesTheEventProtocol()
        {
            string chave = "35261211222333000181650010000000599000000598";
            string nProt = amb.Autorizar(chave);
            var evento = new DRABERIX.NFe40.Classes.EventoCancelamento { ChaveAcesso = chave, Protocolo = nProt, Status = "A", Orgao = 35, Justificativa = "Cliente desistiu da compra apos a emissao" };
            string msg;
            DRABERIX.NFe40.Classes.RetornoInformacoes ret;

            Assert.True(new EnviaNFe().EnviarEventoCancelamentoNFCe(conexao, "2", ref evento, out msg, out ret), msg);
            Assert.StartsWith("135 - ", evento.Status);
            Assert.Equal(110111, evento.TipoEvento);
            Assert.NotEqual(nProt, evento.Protocolo);
            Assert.Contains("<chNFe>" + chave + "</chNFe>", ret.XMLEnvio);
        }

        // The service's parameters saved once more (here the simulation flag) keep the password the login checks.
        [Fact]
        public void SavingTheParametersAgainKeepsThePasswordTheLoginChecks()
        {
            var db = new NewConnection("SqlServer", "127.0.0.1", "param31" + NFeAmbiente.Run, "sa", "sa");
            db.ExecuteNonQuery("CREATE TABLE PARAM (USUARIO VARCHAR(30), SENHA VARCHAR(100), USA_SIMULACAO VARCHAR(10))");
            var nfe = new DRABERIX.NFe31.DbNFekcms(db);
            var par = new DRABERIX.NFe31.bsPARAM(nfe.adb, nfe.sa);
            par.Tab.USUARIO = "NFE";
            par.Tab.SENHA = "segredo";
            Assert.True(par.Save());

            par = new DRABERIX.NFe31.bsPARAM(nfe.adb, nfe.sa);
            par.Open();
            par.Tab.USA_SIMULACAO = true;
            Assert.True(par.Save());

            Assert.True(nfe.IsLoginDraberix("NFE", "segredo"));
        }

        // A country's central bank code is read from the service's own country register (CDPAISES).
        [Fact]
        public void CountryCodeIsReadFromTheCountryRegister()
        {
            var db = new NewConnection("SqlServer", "127.0.0.1", "pais31" + NFeAmbiente.Run, "sa", "sa");
            db.ExecuteNonQuery("CREATE TABLE CDPAISES (IDPAIS INT, PAIS VARCHAR(60), CODBACEN VARCHAR(10))");
            db.ExecuteNonQuery("INSERT INTO CDPAISES VALUES (1, 'BRASIL', '1058')");

            Assert.Equal("1058", new DRABERIX.NFe31.DbNFekcms(db).CapturaCodBacen("BRASIL"));
            Assert.Equal("1058", new DRABERIX.NFe40.Classes.CRUD.DbNFekcms(db).CapturaCodBacen("BRASIL"));
        }

        // A note the state refuses (signature that does not match) comes back as an error with the state's reason.
        [Fact]
        public void ContingencySendWithATamperedNoteIsRefusedWithTheStatesReason()
        {
            string digest;
            string xml = NFCeAssinada("35261211222333000181650010000000589000000582", out digest).Replace("<vNF>13.00</vNF>", "<vNF>1.00</vNF>");
            string erro;
            DRABERIX.NFe40.Classes.RetornoInformacoes ret;

            Assert.False(new EnviaNFe().RecepcaoNFCeContingencia(xml, conexao, 2, "SP", out erro, out ret));
            Assert.Equal("Rejeicao: Assinatura difere do calculado", erro);
            Assert.Contains("<cStat>297</cStat>", ret.XMLErro);
        }
    }
}
