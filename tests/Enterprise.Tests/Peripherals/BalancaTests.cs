/*
 * Covers the scale peripherals. They include writing an item file from product data, reading a
 * weight from the legacy emulated scale and from the exe-driven reader, and formatting raw
 * readings and item lines. Tests that change the current directory or the thread culture restore
 * them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Balancas;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.Balanca.Toledo;
using Xunit;

namespace Enterprise.Tests.Peripherals
{
    /// <summary>
    /// xUnit does not run classes in the same collection in parallel. That matters because these
    /// tests change process-wide state such as the current directory.
    /// </summary>
    [Collection("Peripherals serial")]
    public class BalancaTests
    {
        [Fact]
        public void ToledoExportWritesTheMgvItemFile()
        {
            // A fresh directory per run, so the single-line check on TXITENS.TXT cannot see an
            // earlier file.
            var dir = Path.Combine(Path.GetTempPath(), "d1mgv" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var produtos = new List<ProdutoArquivoTxt>
            {
                new ProdutoArquivoTxt { CodigoBarra = "2001230000000", CodigoSetor = 1, Etiqueta = 2, Unidade = "KG", PrecoVenda = 12.5M, DescricaoBalanca = "QUEIJO PRATO", InformacaoBalanca = "" }
            };

            // ExportaTXT reports success as Retorno.Codigo 1. The file name it writes is fixed,
            // not taken from the arguments.
            var ret = new TLP05BP().ExportaTXT(dir, produtos);

            Assert.Equal(1, ret.Retorno.Codigo);
            var linhas = File.ReadAllLines(Path.Combine(dir, "TXITENS.TXT"));
            // One product in gives exactly one line out.
            Assert.Single(linhas);
            Assert.StartsWith("01020001230", linhas[0]);
            Assert.Contains("QUEIJO PRATO", linhas[0]);
        }

        [Fact]
        public void LegacyEmulatedScaleGivesItsTestWeight()
        {
            // The emulator model needs no device behind the port numbers passed.
            Assert.True(PegarPeso.AbrirPorta(1, 3, _ModeloBalanca.Emulador));

            Assert.True(PegarPeso.Capturar(out decimal peso));
            // The emulated scale always answers with the same fixed weight.
            Assert.Equal(1.752M, peso);
        }
        [Fact]
        public void ToledoExeReportsAnIdleScaleThroughItsPipe()
        {
            var anterior = Directory.GetCurrentDirectory();
            // Switches to the test assembly's folder so TLEXE resolves relative paths beside it.
            // The finally switches back so other tests are unaffected.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(BalancaTests).Assembly.Location));
            try
            {
                var balanca = new TLEXE();
                balanca.AbreComunicacao("COM3");
                decimal peso = 0;

                // With no scale answering, weight stays 0 and exactly one error is reported, with
                // code 5.
                var ret = balanca.PegaPeso(ref peso);

                Assert.Equal(0M, peso);
                Assert.Equal(5, Assert.Single(ret.Erros).Codigo);
            }
            finally
            {
                Directory.SetCurrentDirectory(anterior);
            }
        }

        [Fact]
        public void FilizolaReadingGetsItsComma()
        {
            // The five-digit raw reading is turned into text with a comma as the decimal
            // separator.
            Assert.Equal("17,520", PegarPeso.TrataModelo("01752", _ModeloBalanca.Filizola));
        }

        [Fact]
        public void MgvItemLineCarriesThePriceInCentsUnderADotCulture()
        {
            var anterior = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under en-US the decimal separator is a dot. LinhaMgv must still write the price as
            // whole cents.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                var produto = new ProdutoArquivoTxt { CodigoBarra = "2001230000000", CodigoSetor = 1, Etiqueta = 2, Unidade = "KG", PrecoVenda = 12.5M, DescricaoBalanca = "QUEIJO PRATO", InformacaoBalanca = "" };

                // PrecoVenda 12.5 appears as 001250, that is 1250 cents padded to six digits,
                // right after the first eleven characters.
                Assert.StartsWith("01020001230001250", produto.LinhaMgv);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = anterior;
            }
        }
    }
}
