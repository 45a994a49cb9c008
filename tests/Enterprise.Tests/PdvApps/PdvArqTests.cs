using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Draberix.Framework.IO;
using Draberix.Solus.GB;
using FirebirdSql.Data.FirebirdClient;
using PDV.BL;
using Xunit;

namespace Enterprise.Tests.PdvApps
{
    public class PdvArqTests
    {
        private static string Schema([CallerFilePath] string src = "")
        {
            return Path.Combine(Path.GetDirectoryName(src), "../../../database/dbpdv.sql");
        }

        /// <summary>
        /// pdv.arq as the till starts it after each movement (three in a row), with ServiceSynoza
        /// down (no upload): the event files of param_pdv.dir_arq_local are copied to
        /// dir_arq_servidor and kept in the local bkpfiles folder, and each run ends by itself
        /// after detaching from its local database through the embedded engine.
        /// </summary>
        [Fact]
        public void MovesEventFilesToTheServerFolderWithoutSynoza()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pdvarq_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir + "arq");
            Directory.CreateDirectory(dir + "srv");
            Directory.CreateDirectory(dir + "lib");
            File.WriteAllText(dir + "arq/000009.102", "sangria");

            // Firebird 3's client library is also its embedded engine, which the program opens
            // under the name fbembed.
            string cliente = new[] { "/usr/lib/x86_64-linux-gnu", "/usr/lib/aarch64-linux-gnu", "/usr/lib64", "/usr/lib" }
                .Select(d => Path.Combine(d, "libfbclient.so.2")).First(File.Exists);
            Process.Start("ln", "-s " + cliente + " " + dir + "lib/libfbembed.so").WaitForExit();

            // Made as the Framework tests make theirs, through the server; the child opens it with the embedded engine.
            string file = Enterprise.Tests.Framework.FirebirdDatabase.Create("pdvarq");
            string servidor = "User=SYSDBA;Password=masterkey;Database=" + file + ";DataSource=127.0.0.1;Port=3050";
            using (FbConnection con = new FbConnection(servidor))
            {
                con.Open();
                string tabela = File.ReadAllText(Schema()).Split(';').First(c => c.Contains("CREATE TABLE PARAM_PDV "));
                new FbCommand(tabela, con).ExecuteNonQuery();
                FbCommand insere = new FbCommand("INSERT INTO PARAM_PDV (ID_EMPRESA, ID_PARAM_PDV, DIR_ARQ_LOCAL, DIR_ARQ_SERVIDOR) VALUES (@emp, @id, @local, @srv)", con);
                insere.Parameters.AddWithValue("@emp", 1);
                insere.Parameters.AddWithValue("@id", 1);
                insere.Parameters.AddWithValue("@local", dir + "arq/");
                insere.Parameters.AddWithValue("@srv", dir + "srv/");
                insere.ExecuteNonQuery();
            }
            FbConnection.ClearAllPools();

            XmlFileHelper.Serialize(dir + "pdvconfig.xml", new ArquivoConfigPdv
            {
                CodigoPdv = "1", IdEmpresa = 1, UrlSrvSynoza = "net.tcp://127.0.0.1:1/ServiceSynoza",
                LocalDbProviderName = "Firebird", LocalDbHostName = "localhost", LocalDbName = file,
                LocalDbUserName = "SYSDBA", LocalDbPassword = bsSeguranca.Encriptar("masterkey")
            });

            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + typeof(PDV.Arq.Program).Assembly.Location + "\"")
            {
                WorkingDirectory = dir, UseShellExecute = false
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["LD_LIBRARY_PATH"] = dir + "lib";
            psi.EnvironmentVariables["XDG_DATA_HOME"] = dir + "share";
            psi.EnvironmentVariables.Remove("FIREBIRD");
            // As the README starts it: Mono's signal-based thread suspension leaves errno at EINTR, on which
            // Firebird 3.0's shared-file open spins forever when the engine detaches.
            psi.EnvironmentVariables["MONO_THREADS_SUSPEND"] = "coop";
            for (int i = 1; i <= 3; i++)
            {
                File.WriteAllText(dir + "arq/00000" + i + ".100", "venda " + i);
                using (Process arq = Process.Start(psi))
                    Assert.True(arq.WaitForExit(120000), "run " + i + " ended");
                Assert.Equal("venda " + i, File.ReadAllText(dir + "srv/00000" + i + ".100"));
                Assert.True(File.Exists(dir + "arq/bkpfiles/00000" + i + ".100"));
                Assert.False(File.Exists(dir + "arq/00000" + i + ".100"));
            }
            Assert.Equal("sangria", File.ReadAllText(dir + "srv/000009.102"));
        }

        /// <summary>
        /// The clean-up after a CFe send deletes a past month's local folder only when nothing is
        /// left in it: a file not yet sent in one of its subfolders keeps the folder.
        /// </summary>
        [Fact]
        public void CfeCleanupKeepsAPastMonthWithUnsentFilesInItsSubfolders()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pdvarqcfe_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir + "2000 - Janeiro/PDV001");
            File.WriteAllText(dir + "2000 - Janeiro/PDV001/AD1.xml", "cfe");
            Directory.CreateDirectory(dir + "2000 - Fevereiro/PDV001");
            typeof(PDV.Arq.Program).GetMethod("ApagaPastasVaziasCFeLocal", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { dir });
            Assert.Equal("cfe", File.ReadAllText(dir + "2000 - Janeiro/PDV001/AD1.xml"));
            Assert.False(Directory.Exists(dir + "2000 - Fevereiro"));
        }
    }
}
