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
            string repo = AppDomain.CurrentDomain.BaseDirectory;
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
    }
}
