using System;
using System.IO;
using Draberix.Framework.IO;
using Draberix.Solus.GB;
using PDV.BL;
using Xunit;

namespace Enterprise.Tests.PdvApps
{
    [CollectionDefinition("PdvApps current directory", DisableParallelization = true)]
    public class PdvAppsCurrentDirectory { }

    [Collection("PdvApps current directory")]
    public class PdvConfigTests
    {
        /// <summary>
        /// pdvconfig saves the settings of its form (Globals.SalvaArquivo) as pdvconfig.xml in the
        /// current directory, and the till's ArquivoConfigPdv reads them back as
        /// FNC.CarregarArqConfigPdv does (FNC itself does not load under Mono yet: its field
        /// ExibeTelaSimulacaoPgto names the WPF Window).
        /// </summary>
        [Fact]
        public void SavesPdvConfigXmlThatTheTillLoads()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pdvconfig_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string anterior = Directory.GetCurrentDirectory();
            try
            {
                Directory.SetCurrentDirectory(dir);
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
                Assert.True(File.Exists(Path.Combine(dir, "pdvconfig.xml")));

                ArquivoConfigPdv lido = XmlFileHelper.TryDeserialize<ArquivoConfigPdv>(Directory.GetCurrentDirectory() + @"\pdvconfig.xml", Draberix.Framework.Core.SerializeFormat.Xml);
                Assert.Equal("7", lido.CodigoPdv);
                Assert.Equal("supervisor_pdv", lido.ServerDbName);
                Assert.Equal("segredo", bsSeguranca.Decriptar(lido.ServerDbPassword));
            }
            finally
            {
                Directory.SetCurrentDirectory(anterior);
            }
        }
    }
}
