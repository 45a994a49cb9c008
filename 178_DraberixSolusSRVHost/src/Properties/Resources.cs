using System.IO;

namespace Draberix.Solus.SRV.Host.Properties
{
    /// <summary>
    /// The database images embedded in the host and restored from UcIntegracaoConfig (the project embeds
    /// database/supervisor_pdv.sql and database/dbsolus.sql under these names).
    /// </summary>
    internal static class Resources
    {
        internal static byte[] supervisor_pdv { get { return Ler("supervisor_pdv"); } }

        internal static byte[] DBSOLUS { get { return Ler("DBSOLUS"); } }

        private static byte[] Ler(string nome)
        {
            using (var s = typeof(Resources).Assembly.GetManifestResourceStream(nome))
            using (var m = new MemoryStream())
            {
                s.CopyTo(m);
                return m.ToArray();
            }
        }
    }
}
