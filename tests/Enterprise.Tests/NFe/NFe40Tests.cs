using System;
using System.Collections.Generic;
using System.Linq;
using DRABERIX.NFe40.Classes.Estrutura;
using DRABERIX.NFe40.Classes;
using Xunit;

namespace Enterprise.Tests.NFe
{
    /// <summary>NF-e 4.00 (116) jobs through EnviaNFe, against the state services stand-in and the SQL Server stand-in.</summary>
    [Collection("NFe")]
    public class NFe40Tests
    {
        readonly NFeAmbiente amb;
        public NFe40Tests(NFeAmbiente amb) { this.amb = amb; }

        [Fact]
        public void StatusServicoAsksTheStateAndStoresTheAnswer()
        {
            var envia = new EnviaNFe();
            bool servicoOK, bancoLocalizado;
            string msg;
            bool gravou = envia.StatusServico(NFeAmbiente.Autenticacao, out servicoOK, out bancoLocalizado, out msg);

            Assert.True(bancoLocalizado, msg);
            Assert.True(servicoOK, msg);
            Assert.True(gravou, msg);
            Assert.Contains("nfeStatusServicoNF:consStatServ", amb.Sefaz.Recebidos.ToArray());
            var ret = amb.ConexaoNFe().GetDataSet("SELECT CODMOTIVO, MOTIVO FROM RETORNO_TRANSACAO WHERE CODMOTIVO = 107");
            Assert.Equal(1, ret.Tables[0].Rows.Count);
        }

        [Fact]
        public void InutilizacaoSignsTheRangeAndStoresTheVoidedNumberWithItsProtocol()
        {
            var envia = new EnviaNFe();
            var notas = new List<DadosInutilizacao> { new DadosInutilizacao { numero = 57, modelo = "55", serie = "1", justificativa = "Numeracao pulada por falha no sistema" } };
            string msg, status;
            bool ok = envia.Inutilizacao(NFeAmbiente.Autenticacao, ref notas, out msg, out status);

            Assert.True(ok, msg);
            Assert.Equal("102", status);
            Assert.True(notas[0].retornoAutorizado);
            var nota = amb.ConexaoNFe().GetDataSet("SELECT CODSTATUSNFE, NRPROTOCOL, MODELO FROM NOTA WHERE NRNOTA = 57 AND NRSERIE = 1").Tables[0];
            Assert.Equal(8, Convert.ToInt32(nota.Rows[0]["CODSTATUSNFE"]));
            Assert.Equal(notas[0].retornoProtocolo, nota.Rows[0]["NRPROTOCOL"]);
            Assert.False(string.IsNullOrEmpty(notas[0].retornoProtocolo));
        }

        // A message without a required field (xJust) is refused by the library's schema check, with its own text.
        [Fact]
        public void ValidaXmlRefusesAMessageWithoutARequiredField()
        {
            string repo = System.IO.Path.GetDirectoryName(typeof(NFeAmbiente).Assembly.Location);
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(repo, "116_DRABERIXNFe40"))) repo = System.IO.Path.GetDirectoryName(repo);
            string xsd = System.IO.Path.Combine(repo, "116_DRABERIXNFe40", "Schemas", "inutNFe_v4.00.xsd");
            string sem = "<inutNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><infInut Id=\"ID35261122233300018155001000000057000000057\"><tpAmb>2</tpAmb><xServ>INUTILIZAR</xServ>"
                + "<cUF>35</cUF><ano>26</ano><CNPJ>11222333000181</CNPJ><mod>55</mod><serie>1</serie><nNFIni>57</nNFIni><nNFFin>57</nNFFin></infInut></inutNFe>";

            var valida = new ValidaXml();
            valida.validaXML(sem, xsd);

            Assert.NotEmpty(valida.erros);
            Assert.StartsWith("Campo com erro no xml:", valida.erros[0]);
            Assert.Contains(valida.erros, e => e.Contains("Descrição do erro:"));
        }

        [Fact]
        public void LoginWithAWrongPasswordIsRefused()
        {
            var db = new DRABERIX.NFe40.Classes.CRUD.DbNFekcms(DRABERIX.NFe40.Classes.CRUD.GlobalNfe.GetDbDraberix());

            Assert.False(db.IsLoginDraberix("ADMIN", "senha errada"));
        }

        internal static PacoteEnvio Pacote(int numero)
        {
            return new PacoteEnvio
            {
                Nota = new DRABERIX.NFe40.Classes.CRUD.DADOS.Nota { NumDocumento = numero, Serie = "1", CodModeloDocumentoFiscal = "55", DataHoraEmissao = new DateTime(2026, 12, 13, 10, 0, 0), DataHoraUltimoMovto = new DateTime(2026, 12, 13, 10, 0, 0), NaturezaOperacao = "VENDA", TipoEntradaSaida = "S", FinalidadeEmissao = 1, TipoEmissao = 1, CodStatus = 1, DatahoraContingencia = new DateTime(1900, 1, 1), Info = new DRABERIX.NFe40.Classes.CRUD.DADOS.InfoAdic { InfoComplementar = "PEDIDO 77" } },
                Compra = new DRABERIX.NFe40.Classes.CRUD.DADOS.Compra(),
                Emitente = new DRABERIX.NFe40.Classes.CRUD.DADOS.Emitente { Cnpj = NFeAmbiente.Cnpj, RazaoSocial = "EMPRESA TESTE LTDA", UF = "SP", Crt = "3" },
                DocRef = new List<DRABERIX.NFe40.Classes.CRUD.DADOS.DocRef>(),
                Destinatario = new DRABERIX.NFe40.Classes.CRUD.DADOS.Destinatario { Cnpj = "99888777000166", NomeCliente = "CLIENTE LTDA", IE = "222333444555", IndicadorIE = 1, Rua = "RUA B", Numero = "20", Complemento = "", Bairro = "CENTRO", Cidade = "SAO PAULO", UF = "SP", Cep = "01002000", CodIbge = "3550308", CodBacen = "1058", Pais = "BRASIL", Email = "cliente@127.0.0.1" },
                Produto = new List<DRABERIX.NFe40.Classes.CRUD.DADOS.Produto>
                {
                    new DRABERIX.NFe40.Classes.CRUD.DADOS.Produto
                    {
                        Item = new DRABERIX.NFe40.Classes.CRUD.DADOS.Item { NumeroItem = 1, CodigoProduto = "101", CodBarra = "", Descricao = "REFRIGERANTE", Und = "UN", Qtde = 2, VlrUnit = 5m, VlrBruto = 10m, VlrLiquidoTotal = 10m },
                        Tributacao = new DRABERIX.NFe40.Classes.CRUD.DADOS.Tributacao
                        {
                            CodCfop = "5102", CodNcm = "22021000",
                            Icms = new DRABERIX.NFe40.Classes.CRUD.DADOS.Icms { CodTributacao = "00", ModalidadeBcIcms = "3", ModalidadeBcIcmsSt = "0", VlrBaseIcms = 10m, PercAliquotaIcms = 18m, VlrIcms = 1.8m },
                            Ipi = new DRABERIX.NFe40.Classes.CRUD.DADOS.IPI { CodCstIpi = "53" }, Iss = new DRABERIX.NFe40.Classes.CRUD.DADOS.Iss(), II = new DRABERIX.NFe40.Classes.CRUD.DADOS.II(),
                            Pis = new DRABERIX.NFe40.Classes.CRUD.DADOS.PisCofins { CodCst = "01", VlrBase = 10m, PercAliquota = 1.65m, Vlr = 0.17m }, Cofins = new DRABERIX.NFe40.Classes.CRUD.DADOS.PisCofins { CodCst = "01", VlrBase = 10m, PercAliquota = 7.6m, Vlr = 0.76m },
                            Partilha = new DRABERIX.NFe40.Classes.CRUD.DADOS.Partilha { CodTributacao = "0", UFSt = "SP" }, Repasse = new DRABERIX.NFe40.Classes.CRUD.DADOS.Repasse()
                        },
                        InfoAdic = new DRABERIX.NFe40.Classes.CRUD.DADOS.InfoAdicItem(), Importacao = new DRABERIX.NFe40.Classes.CRUD.DADOS.Importacao()
                    }
                },
                Total = new DRABERIX.NFe40.Classes.CRUD.DADOS.Total { VlrProdutosServicos = 10m, VlrTotal = 10m, VlrIcms = 1.8m, VlrBaseIcms = 10m, IssTot = new DRABERIX.NFe40.Classes.CRUD.DADOS.IssTotal() }
            };
        }

        [Fact]
        public void GravaDadosNotaSavesTheNoteItsPartiesItemsAndTotals()
        {
            var pct = Pacote(901);
            var db = new DRABERIX.NFe40.Classes.CRUD.DbNFe(amb.ConexaoNFe());
            int idNota;
            string[] msg;
            bool ok = new EnviaNFe().gravaDadosNota(NFeAmbiente.Autenticacao, pct, out idNota, db, out msg);

            Assert.True(ok, string.Join(" ", msg ?? new string[0]));
            var con = amb.ConexaoNFe();
            Assert.Equal(901, Convert.ToInt32(con.GetDataSet("SELECT NRNOTA FROM NOTA WHERE IDNOTA = " + idNota).Tables[0].Rows[0][0]));
            Assert.Equal("CLIENTE LTDA", con.GetDataSet("SELECT RAZAOSOCIAL FROM DESTINATARIO WHERE IDNOTA = " + idNota).Tables[0].Rows[0][0]);
            Assert.Equal("REFRIGERANTE", con.GetDataSet("SELECT DESCRICAO FROM ITEM WHERE IDNOTA = " + idNota).Tables[0].Rows[0][0]);
            Assert.Equal(10m, Convert.ToDecimal(con.GetDataSet("SELECT VLRTOTAL FROM TOTAL WHERE IDNOTA = " + idNota).Tables[0].Rows[0][0]));
        }

        // The ERP's import ids are its own numbers: a note whose ids equal another note's stored ones leaves that note's import data alone.
        [Fact]
        public void GravaDadosNotaKeepsTheImportDataOfAnotherNote()
        {
            var db = new DRABERIX.NFe40.Classes.CRUD.DbNFe(amb.ConexaoNFe());
            var con = amb.ConexaoNFe();
            Func<int, int, int, int> grava = (numero, idItemErp, idImportacaoErp) =>
            {
                var pct = Pacote(numero);
                pct.Produto[0].Importacao = new DRABERIX.NFe40.Classes.CRUD.DADOS.Importacao { IdNotaFiscalEmissaoItem = idItemErp, IdNotaFiscalEmissaoItemImportacao = idImportacaoErp, NumDocumentoImportacao = "DI" + numero, LocalDesembaraco = "SANTOS", UFDesembaraco = "SP", CodExportador = "EXP1",
                    Adicao = new List<DRABERIX.NFe40.Classes.CRUD.DADOS.Adicao> { new DRABERIX.NFe40.Classes.CRUD.DADOS.Adicao { IdNotaFiscalEmissaoItemImportacao = idImportacaoErp, NumAdicao = 1, NumSeqAdicao = 1, CodFabricante = "FAB1" } } };
                int idNota;
                string[] msg;
                Assert.True(new EnviaNFe().gravaDadosNota(NFeAmbiente.Autenticacao, pct, out idNota, db, out msg), string.Join(" ", msg ?? new string[0]));
                return idNota;
            };
            var imp = con.GetDataSet("SELECT I.IDITEM, I.IDITEMIMPORTACAO FROM ITEMIMPORTACAO I INNER JOIN ITEM T ON T.IDITEM = I.IDITEM WHERE T.IDNOTA = " + grava(911, 0, 0)).Tables[0];
            int itemA = Convert.ToInt32(imp.Rows[0][0]), impA = Convert.ToInt32(imp.Rows[0][1]);

            grava(912, itemA, impA);

            Assert.Equal(1, con.GetDataSet("SELECT IDITEMIMPORTACAO FROM ITEMIMPORTACAO WHERE IDITEM = " + itemA).Tables[0].Rows.Count);
            Assert.Equal(1, con.GetDataSet("SELECT IDITEMADICAO FROM ITEMADICAO WHERE IDITEMIMPORTACAO = " + impA).Tables[0].Rows.Count);
        }

        [Fact]
        public void ItemOpenReadsBackTheImportDetailsItsSaveWrote()
        {
            var db = new Draberix.Database.DatabaseConnection("SQLSERVER", amb.BancoNFe, "127.0.0.1", "sa", "sa");
            var item = new DRABERIX.NFe2.bsITEM(db, new Draberix.Sql_Assistant.SqlAssistant(db));
            item.Tab.IDNOTA = 9909;
            item.Tab.DETALHES_IMPORTACAO.Tab.NUMDOCIMPORTACAO = "DI909";
            item.Tab.DETALHES_IMPORTACAO.Tab.ADICOES.Add(new DRABERIX.NFe2.ADICAO { NUMADICAO = 1, NUMSEQADICAO = 1, CODFABRICESTRANG = "FAB1" });
            Assert.True(item.Save(Draberix.Sql_Assistant.enmCrud.Insert));

            var lido = new DRABERIX.NFe2.bsITEM(db, new Draberix.Sql_Assistant.SqlAssistant(db));
            lido.Open(item.Tab.IDITEM);

            Assert.Equal("DI909", lido.Tab.DETALHES_IMPORTACAO.Tab.NUMDOCIMPORTACAO);
            Assert.Equal("FAB1", lido.Tab.DETALHES_IMPORTACAO.Tab.ADICOES.Single().CODFABRICESTRANG);
        }

        [Fact]
        public void ConsultaByAccessKeyTakesTheStatesProtocolAndMarksTheNoteAuthorized()
        {
            string chave = "35261211222333000181550010000009021000009020";
            string nProt = amb.Autorizar(chave);
            var con = amb.ConexaoNFe();
            con.ExecuteNonQuery("INSERT INTO NOTA (IDNOTA, NRNOTA, NRSERIE, MODELO, CODSTATUSNFE, CHAVEACESSO, RECIBO) VALUES (9902, 902, 1, '55', 4, '" + chave + "', '351000000000001')");
            string msg, chaveAcesso;

            int status = new EnviaNFe().Consulta(NFeAmbiente.Autenticacao, "902", "1", EnviaNFe.TipoConsulta.chaveAcesso, out msg, out chaveAcesso);

            Assert.Equal((int)EnviaNFe.TipoConsulta.autorizada, status);
            Assert.Equal(chave, chaveAcesso);
            var nota = con.GetDataSet("SELECT CODSTATUSNFE, NRPROTOCOL FROM NOTA WHERE IDNOTA = 9902").Tables[0].Rows[0];
            Assert.Equal(7, Convert.ToInt32(nota["CODSTATUSNFE"]));
            Assert.Equal(nProt, nota["NRPROTOCOL"]);
        }

        [Fact]
        public void ReceiptQueryOfASentLotTakesTheStatesProtocolAndMarksTheNoteAuthorized()
        {
            string chave = "35261211222333000181550010000009061000009061";
            string recibo = amb.Autorizar(chave, true);
            var con = amb.ConexaoNFe();
            con.ExecuteNonQuery("INSERT INTO NOTA (IDNOTA, NRNOTA, NRSERIE, MODELO, CODSTATUSNFE, CHAVEACESSO, RECIBO) VALUES (9906, 906, 1, '55', 4, '" + chave + "', '" + recibo + "')");
            string msg, chaveAcesso;

            int status = new EnviaNFe().Consulta(NFeAmbiente.Autenticacao, "906", "1", EnviaNFe.TipoConsulta.recibo, out msg, out chaveAcesso);

            Assert.True(status == (int)EnviaNFe.TipoConsulta.autorizada, msg);
            Assert.Equal(chave, chaveAcesso);
            Assert.Contains("nfeRetAutorizacaoLote:consReciNFe", amb.Sefaz.Recebidos.ToArray());
            var nota = con.GetDataSet("SELECT CODSTATUSNFE, NRPROTOCOL FROM NOTA WHERE IDNOTA = 9906").Tables[0].Rows[0];
            Assert.Equal(7, Convert.ToInt32(nota["CODSTATUSNFE"]));
            Assert.Equal(amb.Autorizar(chave), nota["NRPROTOCOL"]);
        }

        [Fact]
        public void CancellationEventIsSignedRegisteredAndTheNoteMarkedCancelled()
        {
            string chave = "35261211222333000181550010000009031000009035";
            string nProt = amb.Autorizar(chave);
            var con = amb.ConexaoNFe();
            con.ExecuteNonQuery("INSERT INTO NOTA (IDNOTA, NRNOTA, NRSERIE, MODELO, CODSTATUSNFE, CHAVEACESSO, NRPROTOCOL) VALUES (9903, 903, 1, '55', 7, '" + chave + "', '" + nProt + "')");
            var evento = new EventoCancelamento { NrNota = 903, Serie = 1, Justificativa = "Cliente desistiu da compra apos a emissao" };
            string msg, status;

            bool ok = new EnviaNFe().EnviarEventoCancelamento(NFeAmbiente.Autenticacao, ref evento, out msg, out status);

            Assert.True(ok, msg);
            Assert.StartsWith("128 e 135", status);
            Assert.Equal(110111, evento.TipoEvento);
            Assert.False(string.IsNullOrEmpty(evento.Protocolo));
            Assert.Equal(10, Convert.ToInt32(con.GetDataSet("SELECT CODSTATUSNFE FROM NOTA WHERE IDNOTA = 9903").Tables[0].Rows[0][0]));
        }

        [Fact]
        public void CancellationEventCopiedAsAnEventKeepsItsProtocol()
        {
            var evento = new Evento();
            evento.SetaPropriedades(new EventoCancelamento { NrNota = 903, Serie = 1, Protocolo = "135260000000001" });

            Assert.Equal("135260000000001", evento.Protocolo);
        }

        [Fact]
        public void CancellationEventCopyKeepsTheAccessKey()
        {
            var copia = new EventoCancelamento();
            copia.SetaPropriedades(new EventoCancelamento { NrNota = 903, Serie = 1, ChaveAcesso = "35261211222333000181550010000009031000009035" });

            Assert.Equal("35261211222333000181550010000009031000009035", copia.ChaveAcesso);
        }

        [Fact]
        public void CorrectionLetterIsRegisteredAndStoredWithItsSequence()
        {
            string chave = "35261211222333000181550010000009041000009040";
            string nProt = amb.Autorizar(chave);
            var con = amb.ConexaoNFe();
            con.ExecuteNonQuery("INSERT INTO NOTA (IDNOTA, NRNOTA, NRSERIE, MODELO, CODSTATUSNFE, CHAVEACESSO, NRPROTOCOL) VALUES (9904, 904, 1, '55', 7, '" + chave + "', '" + nProt + "')");
            var carta = new EventoCartaCorrecao { NrNota = 904, Serie = 1, Correcao = "Endereco de entrega: Rua B, 20" };
            string msg, status;

            bool ok = new EnviaNFe().EnviarEventoCartaCorrecao(NFeAmbiente.Autenticacao, ref carta, out msg, out status);

            Assert.True(ok, msg);
            Assert.Contains("135", status);
            var cc = con.GetDataSet("SELECT CORRECAO, NSEQEVENTO FROM CARTACORRECAO WHERE IDNOTA = 9904").Tables[0];
            Assert.True(cc.Rows.Count == 1, msg);
            Assert.Equal("Endereco de entrega: Rua B, 20", cc.Rows[0]["CORRECAO"]);
        }

        [Fact]
        public void CorrectionLetterOfANoteNotAuthorizedIsRefusedWithItsStatus()
        {
            var con = amb.ConexaoNFe();
            con.ExecuteNonQuery("INSERT INTO STATUSNFE (CODSTATUSNFE, DESCRICAO) VALUES (4, 'AGUARDANDO RETORNO')");
            con.ExecuteNonQuery("INSERT INTO NOTA (IDNOTA, NRNOTA, NRSERIE, MODELO, CODSTATUSNFE) VALUES (9908, 908, 1, '55', 4)");
            var carta = new EventoCartaCorrecao { NrNota = 908, Serie = 1, Correcao = "Endereco de entrega: Rua B, 20" };
            string msg, status;

            Assert.False(new EnviaNFe().EnviarEventoCartaCorrecao(NFeAmbiente.Autenticacao, ref carta, out msg, out status));
            Assert.Equal("0", status);
            Assert.Contains("é AGUARDANDO RETORNO.", msg);
        }

        [Fact]
        public void EnviaEmailNFeMailsTheAuthorizedXmlToTheRecipient()
        {
            using (var smtp = new SmtpOuvinte())
            {
                var cfg = new Draberix.Framework.Data.DatabaseConnection("SqlServer", "127.0.0.1", amb.BancoConfig, "sa", "sa");
                cfg.ExecuteNonQuery("UPDATE CDEMPRESAS SET SMTP_CLIENT = '127.0.0.1', SMTP_USER = 'empresa@127.0.0.1', SMTP_PASSWORD = '', SMTP_PORT = " + smtp.Porta + ", SMTP_AUTHENTICATION = 0, SMTP_ENABLESSL = 0");
                var con = amb.ConexaoNFe();
                con.ExecuteNonQuery("INSERT INTO NOTA (IDNOTA, NRNOTA, NRSERIE, MODELO, CODSTATUSNFE, ARQUIVO_XML) VALUES (9905, 905, 1, '55', 7, 'NFe9905-procNFe.xml')");
                con.ExecuteNonQuery("INSERT INTO DESTINATARIO (IDNOTA, RAZAOSOCIAL, EMAIL) VALUES (9905, 'CLIENTE LTDA', 'cliente@127.0.0.1')");
                string pasta = System.IO.Path.Combine(amb.Pasta, NFeAmbiente.Cnpj, "RETORNO");
                System.IO.Directory.CreateDirectory(pasta);
                System.IO.File.WriteAllText(System.IO.Path.Combine(pasta, "NFe9905-procNFe.xml"), "<nfeProc versao=\"4.00\" />");
                string erro;

                bool enviado = new EnviaNFe().EnviaEmailNFe(NFeAmbiente.Autenticacao, "9905", out erro);

                Assert.True(enviado, erro);
                string mensagem = smtp.Mensagens.ToArray().Single();
                Assert.Contains("cliente@127.0.0.1", mensagem);
                Assert.Contains("NFe9905-procNFe.xml", mensagem);
            }
        }

        [Fact]
        public void RecepcaoNFeBuildsSignsAndSendsTheNoteAndStoresTheStatesProtocol()
        {
            string[] msg;
            string chave;

            int status = new EnviaNFe().RecepcaoNFe(NFeAmbiente.Autenticacao, Pacote(907), out msg, out chave);

            Assert.True(status == 7, string.Join(" | ", msg));
            Assert.Contains("nfeAutorizacaoLote:enviNFe", amb.Sefaz.Recebidos.ToArray());
            var nota = amb.ConexaoNFe().GetDataSet("SELECT CODSTATUSNFE, NRPROTOCOL, CHAVEACESSO FROM NOTA WHERE NRNOTA = 907").Tables[0].Rows[0];
            Assert.Equal(7, Convert.ToInt32(nota["CODSTATUSNFE"]));
            Assert.Equal(chave, nota["CHAVEACESSO"]);
            Assert.Equal(amb.Autorizar(chave), nota["NRPROTOCOL"]);
        }
    }
}
