/*
 * Checks the settings round trip between the PDV config tool and the till. Globals.SalvaArquivo
 * writes pdvconfig.xml into the current directory, and FNC.CarregarArqConfigPdv reads it back into
 * bsPdv.ArqConfigPdv. Both depend on the process-wide current directory, so the test works in its
 * own temporary folder, runs in a collection with parallel runs turned off, and restores the
 * previous directory in finally.
 */
using System;
using System.IO;
using Draberix.Solus.GB;
using PDV.BL;
using Xunit;

namespace Enterprise.Tests.PdvApps
{
    /// <summary>
    /// DisableParallelization keeps this collection from running alongside any other, because the
    /// whole process shares one current directory.
    /// </summary>
    [CollectionDefinition("PdvApps current directory", DisableParallelization = true)]
    public class PdvAppsCurrentDirectory { }

    [Collection("PdvApps current directory")]
    public class PdvConfigTests
    {
        /// <summary>
        /// pdvconfig saves the settings of its form (Globals.SalvaArquivo) as pdvconfig.xml in the
        /// current directory, and the till reads them back with FNC.CarregarArqConfigPdv.
        /// </summary>
        [Fact]
        public void SavesPdvConfigXmlThatTheTillLoads()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pdvconfig_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Saved so that finally can put the process back where it was, even if an assertion
            // fails.
            string anterior = Directory.GetCurrentDirectory();
            try
            {
                Directory.SetCurrentDirectory(dir);
                // Globals.arquivo is the static settings object that SalvaArquivo writes. The
                // password field is stored already encrypted.
                pdvconfig.Globals.arquivo = new ArquivoConfigPdv
                {
                    CodigoPdv = "7",
                    IdEmpresa = 1,
                    UrlSrvSynoza = "net.tcp://127.0.0.1:8986",
                    LocalDbName = "/tmp/dbpdv.fdb",
                    LocalDbHostName = "localhost",
                    LocalDbProviderName = "Firebird",
                    ServerDbProviderName = "SqlServer",
                    ServerDbName = "supervisor_pdv",
                    ServerDbHostName = "127.0.0.1",
                    ServerDbUserName = "USUARIO_PDV",
                    ServerDbPassword = bsSeguranca.Encriptar("segredo"),
                    DiretorioUpdate = "/tmp/updates/"
                };
                Assert.True(pdvconfig.Globals.SalvaArquivo());
                // The file has to land in the current directory that was just set.
                Assert.True(File.Exists(Path.Combine(dir, "pdvconfig.xml")));

                // Clearing the static first proves the values come from the file, not from memory.
                bsPdv.ArqConfigPdv = null;
                // Points the loader at the directory where SalvaArquivo wrote.
                bsPdv.DiretorioArqConfigPdv = Directory.GetCurrentDirectory();
                Assert.True(FNC.CarregarArqConfigPdv());
                Assert.Equal("7", bsPdv.ArqConfigPdv.CodigoPdv);
                Assert.Equal("supervisor_pdv", bsPdv.ArqConfigPdv.ServerDbName);
                // Decrypting the loaded value has to give back the original text, so Encriptar and
                // Decriptar agree across save and load.
                Assert.Equal("segredo", bsSeguranca.Decriptar(bsPdv.ArqConfigPdv.ServerDbPassword));
            }
            finally
            {
                Directory.SetCurrentDirectory(anterior);
            }
        }
    }
}
