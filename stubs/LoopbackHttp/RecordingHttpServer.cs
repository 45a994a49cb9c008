// Stands in for the KDS screens and the ERP API: an idle server on 127.0.0.1 that accepts each
// request, keeps its route and body, and answers 200 (an empty JSON list to a GET).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace LoopbackHttp
{
    public class RecordedRequest
    {
        public string Method { get; set; }
        public string Path { get; set; }
        public string Body { get; set; }
    }

    public class RecordingHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public RecordingHttpServer(int port)
        {
            Address = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Address);
            _listener.Start();
            Task.Run(Serve);
        }

        public string Address { get; }

        public BlockingCollection<RecordedRequest> Requests { get; } = new BlockingCollection<RecordedRequest>();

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

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                Requests.Add(new RecordedRequest { Method = context.Request.HttpMethod, Path = context.Request.Url.AbsolutePath, Body = body });

                var answer = Encoding.UTF8.GetBytes(context.Request.HttpMethod == "GET" ? "[]" : "");
                context.Response.StatusCode = 200;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
