// Stands in for the /PosService REST API and the OAuth token service: GET answers the JSON stored for the
// route, POST stores the body it is sent (PointOfSale/Bind binds the device), a password grant succeeds
// only for a known user, and a request from a device that is not bound is refused with 401.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosService
{
    public class ReceivedRequest
    {
        public string Method { get; set; }
        public string Path { get; set; }
        public string Body { get; set; }
        public string Device { get; set; }
        public string Authorization { get; set; }
    }

    public class PosServiceServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, string> _data = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<string, string> _users = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<string, bool> _tokens = new ConcurrentDictionary<string, bool>();
        private readonly ConcurrentDictionary<string, bool> _devices = new ConcurrentDictionary<string, bool>();

        public PosServiceServer() : this(0)
        {
        }

        /// <summary>The API on the given port (0: a free one).</summary>
        public PosServiceServer(int port)
        {
            var probe = new TcpListener(IPAddress.Loopback, port);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(Address + "/");
            _listener.Start();
            Task.Run(Serve);
        }

        public string Address { get; }

        public ConcurrentQueue<ReceivedRequest> Received { get; } = new ConcurrentQueue<ReceivedRequest>();

        /// <summary>Data the API answers for a route, e.g. "PosService/Company".</summary>
        public void Set(string route, object value) => _data[route.Trim('/')] = JsonConvert.SerializeObject(value);

        public void AddUser(string email, string password) => _users[email] = password;

        /// <summary>While down, every API route answers 503 (the API cannot be reached).</summary>
        public bool Down { get; set; }

        /// <summary>Takes the device binding back: the device's next call is refused.</summary>
        public void Unbind(string device) => _devices.TryRemove(device, out _);

        public IEnumerable<ReceivedRequest> Posted(string route) => Received.Where(n => n.Method == "POST" && n.Path.Trim('/').Equals(route.Trim('/'), StringComparison.OrdinalIgnoreCase));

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
            var path = context.Request.Url.AbsolutePath.Trim('/');
            if (path.StartsWith("api/", StringComparison.OrdinalIgnoreCase))
                path = path.Substring(4);
            var request = new ReceivedRequest
            {
                Method = context.Request.HttpMethod,
                Path = path,
                Body = body,
                Device = context.Request.Headers["Device"],
                Authorization = context.Request.Headers["Authorization"]
            };
            Received.Enqueue(request);

            var (status, answer) = Route(request);
            var bytes = Encoding.UTF8.GetBytes(answer ?? string.Empty);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private (int, string) Route(ReceivedRequest request)
        {
            if (request.Path.Equals("oauth/token", StringComparison.OrdinalIgnoreCase))
            {
                var grant = JObject.Parse(string.IsNullOrEmpty(request.Body) ? "{}" : request.Body);
                var user = (string)grant["username"];
                if (user == null || !_users.TryGetValue(user, out var password) || password != (string)grant["password"])
                    return (401, "{\"error\":\"invalid_grant\"}");
                var token = Guid.NewGuid().ToString("N");
                _tokens[token] = true;
                return (200, new JObject { ["access_token"] = token, ["token_type"] = "Bearer" }.ToString());
            }
            if (request.Path.Equals("dbconnections/change_password", StringComparison.OrdinalIgnoreCase))
                return (200, "\"sent\"");

            if (Down)
                return (503, string.Empty);

            // The API answers a bound device (Device header) or a signed-in user (Bearer token).
            var authorized = request.Device != null
                ? _devices.ContainsKey(request.Device)
                : request.Authorization != null && _tokens.ContainsKey(request.Authorization.Replace("Bearer ", string.Empty));
            if (!authorized)
                return (401, string.Empty);

            if (request.Method == "POST")
            {
                if (request.Path.Equals("PosService/PointOfSale/Bind", StringComparison.OrdinalIgnoreCase))
                {
                    var bind = JObject.Parse(request.Body);
                    _devices[(string)bind["BindedPosId"]] = true;
                }
                return (200, string.Empty);
            }
            return _data.TryGetValue(request.Path, out var json) ? (200, json) : (200, "[]");
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
