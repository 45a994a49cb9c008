// Stands in for the installer portal's REST API on 127.0.0.1: a company is bound to one installer at a time
// (binding another one takes the earlier binding back), the bind status and a binded id's validation are
// answered from the bindings held, and installed service versions are kept only for the installer in force.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace InstallerPortal
{
    public class InstallerPortalServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>Starts on the given port, or on a free one when none is given.</summary>
        public InstallerPortalServer(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = "http://127.0.0.1:" + port + "/api";
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            Task.Run(Serve);
        }

        /// <summary>The API base address, ending in /api.</summary>
        public string Address { get; }

        /// <summary>The bind request in force for each company.</summary>
        public ConcurrentDictionary<int, JObject> Bindings { get; } = new ConcurrentDictionary<int, JObject>();

        /// <summary>Installed service versions by company and service code.</summary>
        public ConcurrentDictionary<string, string> Versions { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>Removed-services reports sent to the webhook.</summary>
        public ConcurrentQueue<JObject> RemovedServices { get; } = new ConcurrentQueue<JObject>();

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            int status;
            string answer;
            try
            {
                (status, answer) = Route(context.Request.HttpMethod, context.Request.Url.AbsolutePath.Trim('/').Split('/'), body);
            }
            catch (JsonException)
            {
                (status, answer) = (400, string.Empty);
            }
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static bool Is(string[] path, params string[] route)
        {
            if (path.Length != route.Length)
                return false;
            for (var i = 0; i < route.Length; i++)
                if (route[i] != null && !route[i].Equals(path[i], StringComparison.OrdinalIgnoreCase))
                    return false;
            return true;
        }

        private (int, string) Route(string method, string[] path, string body)
        {
            if (method == "GET" && Is(path, "api", "InstallerService", "Bind", null, "Status") && int.TryParse(path[3], out var company))
                return (200, Bindings.ContainsKey(company) ? "true" : "false");

            if (method == "GET" && Is(path, "api", "InstallerService", "Bind", null, "Validate", null) && int.TryParse(path[3], out company))
                return (200, Bindings.TryGetValue(company, out var bind) && Guid.TryParse(path[5], out var id) && (Guid)bind["BindedId"] == id ? "true" : "false");

            if (method == "POST" && Is(path, "api", "InstallerService", "Bind"))
            {
                var bind = JObject.Parse(body);
                company = (int?)bind["CompanyId"] ?? 0;
                if (company <= 0 || ((Guid?)bind["BindedId"] ?? Guid.Empty) == Guid.Empty || string.IsNullOrEmpty((string)bind["BindedBy"]))
                    return (400, string.Empty);
                Bindings[company] = bind;
                return (200, "true");
            }

            if (method == "POST" && Is(path, "api", "InstallerService", "ServiceVersion"))
            {
                var version = JObject.Parse(body);
                company = (int?)version["CompanyId"] ?? 0;
                if (string.IsNullOrEmpty((string)version["Code"]) || string.IsNullOrEmpty((string)version["Name"]) || string.IsNullOrEmpty((string)version["Version"]) || string.IsNullOrEmpty((string)version["UpdatedBy"]))
                    return (400, string.Empty);
                // Only the installer in force may report for its company.
                if (!Bindings.TryGetValue(company, out var bind) || (Guid)bind["BindedId"] != ((Guid?)version["BindedInstallerId"] ?? Guid.Empty))
                    return (403, string.Empty);
                Versions[company + "/" + (string)version["Code"]] = (string)version["Version"];
                return (200, "true");
            }

            if (method == "POST" && Is(path, "api", "Weebhook", "DevCallback", "Installer"))
            {
                RemovedServices.Enqueue(JObject.Parse(body));
                return (200, "true");
            }

            return (404, string.Empty);
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
