using System;
using System.IO;
using System.Windows.Forms;
using Draberix.Database;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

[assembly: Enterprise.Tests.OldStack.StopsWaiters]

namespace Enterprise.Tests.OldStack
{
    /// <summary>
    /// A fresh Firebird database (127.0.0.1:3050, SYSDBA/masterkey) with the tables the old-stack jobs use.
    /// </summary>
    public class OldStackDb : IDisposable
    {
        public const string Server = "127.0.0.1";
        public const string Password = "masterkey";
        public readonly string File = Path.Combine(Path.GetTempPath(), "oldstack_" + Guid.NewGuid().ToString("N") + ".fdb");

        static readonly string[] Schema =
        {
            "CREATE TABLE IDCONTROL (NOMETABELA VARCHAR(255), VALORID INTEGER)",
            "CREATE TABLE CFG_BASECADASTRO (IDBASECADASTRO INTEGER, NOMEFORMULARIO VARCHAR(255), NOMETABELA VARCHAR(255), STRINGSQL VARCHAR(1000))",
            "CREATE TABLE CFG_BASECADASTROITENS (IDBASECADASTROITENS INTEGER, IDBASECADASTRO INTEGER, DESCRICAOCAMPOTELA VARCHAR(255), DESCRICAOCAMPOBANCO VARCHAR(255), TIPOCAMPO VARCHAR(20), TAMANHOCAMPO INTEGER, ALINHAMENTO VARCHAR(20), CENTRALOBJECT VARCHAR(1))",
            "CREATE TABLE CDGRUPOS (CODGRUPO INTEGER, DESCRICAO VARCHAR(100), INATIVO VARCHAR(1))",
        };

        public OldStackDb()
        {
            FbConnection.CreateDatabase(ConnectionString, 4096, true, true);
            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();
                foreach (string ddl in Schema)
                    using (FbCommand cmd = new FbCommand(ddl, conn))
                        cmd.ExecuteNonQuery();
            }
        }

        public string ConnectionString
        {
            get { return "User=SYSDBA;Password=" + Password + ";Database=" + File + ";DataSource=" + Server + ";Port=3050;Charset=NONE"; }
        }

        /// <summary>The connection as the programs open it: by type code, database, server, user and password.</summary>
        public DatabaseConnection Open()
        {
            return new DatabaseConnection("FIREBIRD", File, Server, "SYSDBA", Password);
        }

        public void Dispose()
        {
            FbConnection.ClearAllPools();
            try { FbConnection.DropDatabase(ConnectionString); } catch { }
        }
    }

    [CollectionDefinition("OldStack")]
    public class OldStackCollection : ICollectionFixture<OldStackDb> { }

    /// <summary>Acts on a window once it opens, from the UI thread's message loop (as a user at the screen would).</summary>
    public static class Ui
    {
        // Waiters whose window never came (a program that ended early) are stopped when their test ends (StopsWaiters):
        // left running, they would act on a later test's windows.
        static readonly System.Collections.Generic.List<Timer> waiters = new System.Collections.Generic.List<Timer>();

        public static void StopWaiters()
        {
            waiters.ForEach(t => t.Dispose());
            waiters.Clear();
        }

        public static Timer WhenOpen(Func<Form, bool> match, Action<Form> act)
        {
            Timer t = new Timer { Interval = 200 };
            waiters.Add(t);
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible && match(f))
                    {
                        t.Stop();
                        act(f);
                        return;
                    }
                }
            };
            t.Start();
            return t;
        }

        public static Control Find(Control parent, string name)
        {
            Control[] found = parent.Controls.Find(name, true);
            return found.Length > 0 ? found[0] : null;
        }
    }

    /// <summary>After every test of the assembly, the window waiters it left are stopped.</summary>
    public class StopsWaitersAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(System.Reflection.MethodInfo methodUnderTest) { Ui.StopWaiters(); }
    }
}
