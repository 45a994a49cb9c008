/*
 * Exercises EmuladorSAT through ISAT. Configurado runs SetaConfiguracao first, since an
 * unconfigured emulator answers 72 even to a plain query. A sale built from Produto and Emitente
 * comes back as CFe XML with key, totals and change, and that key then drives the cancellation. A
 * sale with a blank item description is rejected with the field named.
 */
using System.Collections.Generic;
using System.Xml;
using Draberix.Automacao.SAT;
using Draberix.Automacao.SAT.Emulador;
using Xunit;

namespace Enterprise.Tests.FiscalAndTef
{
    public class SatEmuladorTests
    {
        private static ISAT Configurado()
        {
            ISAT sat = new EmuladorSAT();
            Assert.Equal(1, sat.SetaConfiguracao("12345678", new string('A', 344), "1", IAT_SAT.IATAplicativo, 2, "11111111111111").Retorno.Codigo);
            return sat;
        }

        private static ProdutoSAT Produto(string codigo, string descricao, decimal qtde, decimal valor)
        {
            // Every item gets the same fixed unit, CFOP, NCM and tax codes, so only code,
            // description, quantity and price vary between tests.
            return new ProdutoSAT { CodigoBarra = codigo, Descricao = descricao, Unidade = "UN", Cfop = "5102", NCM = "22021000",
                QtdeVenda = qtde, VlrUnitario = valor, IcmsCodCst = "00", IcmsCodOrig = "0", IcmsPercAliq = 18, PisCodCst = "08", CofinsCodCst = "08" };
        }

        private static EmitenteSAT Emitente()
        {
            return new EmitenteSAT { CNPJ = "11.111.111/1111-11", IE = "111111111111", CodRegimeTribISS = "1", IndRatISS = "N" };
        }

        [Fact]
        public void EmuladorConsultaVendeECancela()
        {
            ISAT sat = Configurado();
            Assert.Equal(1, sat.ConsultarSAT().Retorno.Codigo);
            Status status;
            Assert.Equal(1, sat.ConsultaStatus(out status).Retorno.Codigo);
            Assert.Equal("900000001", status.Nserie);

            var itens = new List<ProdutoSAT> { Produto("789100000001", "Refrigerante", 2, 4.5m), Produto("789100000002", "Pão de queijo", 1, 3.25m) };
            var pgto = new List<PagamentoSAT> { new PagamentoSAT { CodForma = FPGTO_SAT.DINHE, VlrPagamento = 20 } };
            InfoRetornoCuponsSAT info;
            // Total worked through: 2 × 4.50 + 1 × 3.25 = 12.25, less the 0.25 discount in
            // TotalSat, gives 12.00; a 20.00 cash payment leaves 8.00 change.
            RetornoSAT venda = sat.EnviaVenda(itens, new ConsumidorSAT { Cpf = "123.456.789-09" }, null, pgto, Emitente(), new TotalSat { VlrDesc = 0.25m }, "Obrigado", out info);

            Assert.Equal(1, venda.Retorno.Codigo);
            Assert.Equal(44, info.ChaveConsulta.Length);
            Assert.Equal(12.00m, info.ValorTotalCFe);
            var xml = new XmlDocument();
            xml.LoadXml(info.ArquivoRetornado);
            Assert.Equal(2, xml.SelectNodes("/CFe/infCFe/det").Count);
            // The description went in as "Pão de queijo" and comes back upper case without the
            // accent; items are numbered from 1 in nItem.
            Assert.Equal("PAO DE QUEIJO", xml.SelectSingleNode("/CFe/infCFe/det[@nItem='2']/prod/xProd").InnerText);
            Assert.Equal(12.00m, info.ArquivoRetorno.TotalCFe);
            Assert.Equal(8.00m, info.ArquivoRetorno.FormasPgto[0].Troco);

            InfoRetornoCuponsSAT canc;
            // Cancelling takes the 44-character key from the sale; the same key again with a null
            // CPF is refused.
            Assert.Equal(1, sat.CancelaVenda(info.ChaveConsulta, "12345678909", out canc).Retorno.Codigo);
            Assert.Contains("CFeCanc", canc.ArquivoRetornado);
            Assert.NotEqual(1, sat.CancelaVenda(info.ChaveConsulta, null, out canc).Retorno.Codigo);
        }

        [Fact]
        public void VendaComItemSemDescricaoVoltaErroDoSat()
        {
            ISAT sat = Configurado();
            InfoRetornoCuponsSAT info;
            RetornoSAT venda = sat.EnviaVenda(new List<ProdutoSAT> { Produto("1", "", 1, 1) }, null, null,
                new List<PagamentoSAT> { new PagamentoSAT { CodForma = FPGTO_SAT.DINHE, VlrPagamento = 1 } }, Emitente(), null, null, out info);
            Assert.Equal(6010, venda.Retorno.Codigo);
            Assert.Contains("xProd", venda.Erros[0].Mensagem);
            // Nothing is issued on this error, so info carries no key.
            Assert.Null(info.ChaveConsulta);
        }

        [Fact]
        public void SemConfiguracaoNaoChegaAoSat()
        {
            Assert.Equal(72, new EmuladorSAT().ConsultarSAT().Retorno.Codigo);
        }
    }
}
