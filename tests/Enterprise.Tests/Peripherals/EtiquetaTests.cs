/*
 * Prints a label through Etiquetas from a template file. The template is read from an Etiquetas
 * folder under the current directory, the fields are filled on a CfgEtiqueta, and the output goes
 * to a port that here is a temp file. The test then checks the printed text for the copy count,
 * the field commands and the ending.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using ETIQ;
using Xunit;

namespace Enterprise.Tests.Peripherals
{
    [Collection("Peripherals serial")]
    public class EtiquetaTests
    {
        /// <summary>
        /// Loads a native library by path on Linux through libdl. The returned handle is not used.
        /// </summary>
        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string arquivo, int modo);

        [Fact]
        public void ZebraLabelIsPrintedFromItsTemplateToThePrinterPort()
        {
            string anterior = Directory.GetCurrentDirectory();
            string porta = Path.Combine(Path.GetTempPath(), "d1etiq" + Guid.NewGuid().ToString("N") + ".prn");
            // The template folder is relative, so the current directory is moved beside the test
            // assembly and restored in the finally block.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(EtiquetaTests).Assembly.Location));
            // The test assemblies run from a shadow copy: load the printer-port library from beside them.
            dlopen(Path.Combine(Path.GetDirectoryName(typeof(EtiquetaTests).Assembly.Location), "DraberixW32.dll"), 2);
            try
            {
                Directory.CreateDirectory("Etiquetas");
                // The first line is a comment, and each other line names a field followed by its
                // numbers. Script "GONDOLA" below picks this file by its base name.
                File.WriteAllLines(Path.Combine("Etiquetas", "GONDOLA.zbrimp"), new[] { "# etiqueta de gondola", "DESCRICAO,1,30,30,10,20", "CODBARRA,0,60,2,50,20" });
                var etiquetas = new Etiquetas(Etiquetas._TipoEtiqueta.Zebra);
                etiquetas.Porta = porta;
                etiquetas.Script = "GONDOLA";
                var produto = new ETIQ_MOD.CfgEtiqueta();
                produto.SetValor("DESCRICAO", "QUEIJO PRATO");
                produto.SetValor("CODBARRA", "7891234567895");
                // Asks for 2 copies of this product's label.
                etiquetas.Adicionar(2, produto);

                Assert.True(etiquetas.Imprime());

                string impresso = File.ReadAllText(porta);
                // Splitting on "^XA" gives one more piece than there are occurrences, so
                // subtracting 1 counts the labels. That gives 2, the copies asked for.
                Assert.Equal(2, impresso.Split(new[] { "^XA" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("^FO20,10^AA^FDQUEIJO PRATO^FS", impresso);
                Assert.Contains("^FO20,50^BE,60^FD7891234567895^FS", impresso);
                // The output must end with "^XZ" and a CRLF, so nothing follows the last label.
                Assert.EndsWith("^XZ\r\n", impresso);
            }
            finally
            {
                Directory.SetCurrentDirectory(anterior);
            }
        }
    }
}
