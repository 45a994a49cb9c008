/*
 * Gives the network tests real servers on the loopback address. FtpTestServer accepts each control
 * connection on its own thread and answers a small set of FTP commands from state kept per
 * connection: working directory, pending rename source, and the active address or passive listener
 * for the next data transfer, with every path mapped under Root. HttpTestServer answers requests
 * for the root path with one fixed body and 404 for anything else.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Enterprise.Tests.Framework
{
    /// <summary>
    /// Test servers on 127.0.0.1: a tiny FTP server over a local folder (active and passive data
    /// connections) and a one-page HTTP server. Each runs on a background thread until disposed.
    /// </summary>
    internal sealed class FtpTestServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Port reads the chosen one back once Start has
        /// run.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly string Root;
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public FtpTestServer(string root)
        {
            Root = root;
            listener.Start();
            // The accept loop runs until Dispose stops the listener, when AcceptTcpClient throws
            // and the empty catch ends the thread; background threads do not keep the test process
            // alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Maps an FTP path to a local one: the argument is unescaped, taken as absolute if it
        /// starts with a slash, otherwise appended to cwd, then stripped of leading slashes and
        /// combined with Root. For example cwd "/cargas/" and "carga.txt" give
        /// Root/cargas/carga.txt; a null argument gives the cwd folder itself.
        /// </summary>
        private string Local(string cwd, string arg)
        {
            string path = Uri.UnescapeDataString(arg ?? "");
            return Path.Combine(Root, (path.StartsWith("/") ? path : cwd + path).TrimStart('/'));
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream ns = client.GetStream())
            {
                StreamReader reader = new StreamReader(ns, Encoding.ASCII);
                StreamWriter writer = new StreamWriter(ns, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                IPEndPoint active = null;
                TcpListener passive = null;
                string renameFrom = null;
                string cwd = "/";
                writer.WriteLine("220 ready");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string cmd = line.Split(' ')[0].ToUpperInvariant();
                    // arg is everything after the first space, or null for a bare command such as
                    // PWD.
                    string arg = line.Length > cmd.Length ? line.Substring(cmd.Length + 1) : null;
                    // Opens the data connection for one transfer: a pending PASV listener accepts
                    // a single client and is then stopped and cleared, otherwise the server
                    // connects out to the address from the last PORT.
                    Func<TcpClient> data = () =>
                    {
                        if (passive != null) { TcpClient c = passive.AcceptTcpClient(); passive.Stop(); passive = null; return c; }
                        TcpClient a = new TcpClient(); a.Connect(active); return a;
                    };
                    switch (cmd)
                    {
                        case "USER": writer.WriteLine("331 password"); break;
                        case "PASS": writer.WriteLine("230 logged in"); break;
                        case "PWD": writer.WriteLine("257 \"" + cwd + "\""); break;
                        case "CWD":
                            if (!Directory.Exists(Local(cwd, arg))) { writer.WriteLine("550 no such directory"); break; }
                            // cwd is rebuilt from the local path by removing Root and wrapping the
                            // rest in slashes; at Root itself this gives "//", which is collapsed
                            // to "/".
                            cwd = "/" + Local(cwd, arg).Substring(Root.Length).Trim('/') + "/";
                            cwd = cwd == "//" ? "/" : cwd;
                            writer.WriteLine("250 ok");
                            break;
                        case "TYPE": case "OPTS": writer.WriteLine("200 ok"); break;
                        case "PORT":
                            int[] p = arg.Split(',').Select(int.Parse).ToArray();
                            // The six numbers are four address bytes and the port split in two: a
                            // last pair of 195,80 means 195 × 256 + 80 = 50000.
                            active = new IPEndPoint(IPAddress.Parse(p[0] + "." + p[1] + "." + p[2] + "." + p[3]), p[4] * 256 + p[5]);
                            writer.WriteLine("200 port ok");
                            break;
                        case "PASV":
                            passive = new TcpListener(IPAddress.Loopback, 0);
                            passive.Start();
                            int pp = ((IPEndPoint)passive.LocalEndpoint).Port;
                            // The port goes back in the same two-number form, high byte then low
                            // byte.
                            writer.WriteLine("227 Entering Passive Mode (127,0,0,1," + (pp / 256) + "," + (pp % 256) + ")");
                            break;
                        case "NLST":
                        case "LIST":
                            string dir = Local(cwd, arg);
                            if (!Directory.Exists(dir)) { writer.WriteLine("550 no such directory"); break; }
                            writer.WriteLine("150 listing");
                            using (TcpClient d = data())
                            using (StreamWriter dw = new StreamWriter(d.GetStream(), Encoding.ASCII) { NewLine = "\r\n" })
                                foreach (string f in Directory.GetFileSystemEntries(dir))
                                    dw.WriteLine(cmd == "NLST" ? Path.GetFileName(f) : "-rw-r--r-- 1 ftp ftp " + (File.Exists(f) ? new FileInfo(f).Length : 0) + " Dec 13 10:00 " + Path.GetFileName(f));
                            writer.WriteLine("226 done");
                            break;
                        case "STOR":
                            // The 150 reply goes out before the transfer and 226 after the data
                            // connection closes, the order FTP clients wait for.
                            writer.WriteLine("150 receiving");
                            using (TcpClient d = data())
                            using (FileStream fs = File.Create(Local(cwd, arg)))
                                d.GetStream().CopyTo(fs);
                            writer.WriteLine("226 stored");
                            break;
                        case "RETR":
                            if (!File.Exists(Local(cwd, arg))) { writer.WriteLine("550 no such file"); break; }
                            writer.WriteLine("150 sending");
                            using (TcpClient d = data())
                            using (FileStream fs = File.OpenRead(Local(cwd, arg)))
                                fs.CopyTo(d.GetStream());
                            writer.WriteLine("226 sent");
                            break;
                        case "MKD": Directory.CreateDirectory(Local(cwd, arg)); writer.WriteLine("257 created"); break;
                        case "DELE":
                            if (!File.Exists(Local(cwd, arg))) { writer.WriteLine("550 no such file"); break; }
                            File.Delete(Local(cwd, arg)); writer.WriteLine("250 deleted"); break;
                        case "RMD":
                            // Only an existing, empty directory is removed; anything else gets
                            // 550.
                            if (!Directory.Exists(Local(cwd, arg)) || Directory.EnumerateFileSystemEntries(Local(cwd, arg)).Any()) { writer.WriteLine("550 not removed"); break; }
                            Directory.Delete(Local(cwd, arg)); writer.WriteLine("250 removed"); break;
                        case "RNFR": renameFrom = Local(cwd, arg); writer.WriteLine("350 ready"); break;
                        case "RNTO": File.Move(renameFrom, Local(cwd, arg)); writer.WriteLine("250 renamed"); break;
                        case "QUIT": writer.WriteLine("221 bye"); return;
                        default: writer.WriteLine("502 not implemented"); break;
                    }
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    internal sealed class HttpTestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly string Url;

        public HttpTestServer(string body)
        {
            // An HttpListener prefix needs a fixed port, so a TcpListener on port 0 finds a free
            // one and releases it before the prefix is registered.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        // The same body goes out UTF-8 encoded for every request to the root path;
                        // other paths get 404 with no body.
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        ctx.Response.StatusCode = ctx.Request.Url.AbsolutePath == "/" ? 200 : 404;
                        if (ctx.Response.StatusCode == 200)
                            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Closing the listener makes GetContext throw, which ends the background loop.
            listener.Close();
        }
    }
}
